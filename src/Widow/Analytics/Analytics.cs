/*
 * Fans each analytics call out to a list of backends held by one lazily created instance. Init or
 * the first static call builds it; the constructor fills the backend list (here only the
 * GameAnalytics adapter) and then raises onAnalyticsInstanceCreated. Every static event method
 * forwards its arguments to each backend in list order and folds their bool results with a
 * non-short-circuit AND. As a result every backend is called, and the result is true only when all
 * of them report true. Listeners must subscribe before the first Init or static call, since the
 * event fires only once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Widow.Analytics {
	public class Analytics {

		/// <summary>
		/// Signature of the notification raised once, when the single instance is first built; it
		/// carries no arguments.
		/// </summary>
		public delegate void OnAnalyticsInstanceCreatedAction();
		public static event OnAnalyticsInstanceCreatedAction onAnalyticsInstanceCreated;

		/// <summary>
		/// Backends that every static event call is forwarded to, in list order; filled only by the
		/// constructor.
		/// </summary>
		private List<AnalyticsType> AnaliticsTypes;
		
		/// <summary>
		/// Private so that instances come only through Get; the creation event is raised last,
		/// after the backend list is filled.
		/// </summary>
		private Analytics() {
			AnaliticsTypes = new List<AnalyticsType> ();
			AnaliticsTypes.Add (new AnalyticsTypeGameAnalytics());

			OnAnalyticsInstanceCreatedInternalEvent();

			
		}

		/// <summary>
		/// Forces the instance into existence early, so the creation event fires at a chosen point
		/// instead of on the first tracked event.
		/// </summary>
		public static void Init() {
			Get();
		}
		
		private static Analytics instance;
		/// <summary>
		/// Builds the instance on the first call and returns the stored one afterwards; the ?? both
		/// assigns and returns the new object.
		/// </summary>
		public static Analytics Get() {
			
			return instance ?? (instance = new Analytics());
		}


		private void OnAnalyticsInstanceCreatedInternalEvent() {
			// The event is null when nobody has subscribed, so the check keeps Invoke from
			// throwing.
			if (onAnalyticsInstanceCreated != null) {
				onAnalyticsInstanceCreated.Invoke();				
			}
		}

		public void SendIdentificationEvent() {

		}

		public void ExampleEvent() {
			Debug.LogError ("Analytics - Iniciando el envio de example event.");
			Debug.LogError ("Analytics - Seteo el customer ID in FacebookId.");
			Debug.LogError ("Analytics - seteo el birth year.");
			Debug.LogError ("Analytics - seteo el gender.");
			Debug.LogError ("Analytics - envio el design event.");
		}

		public void SetUserId(string userId) {

		}


		/// <summary>
		/// ab may be left null here because the GameAnalytics adapter ignores it for install and
		/// launch. Fold example with two backends returning true then false: true &amp; true =
		/// true, then true &amp; false = false, and both backends ran because &amp; does not
		/// short-circuit.
		/// </summary>
		public static bool AppInstall(AnalyticsBuilder ab = null){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.AppInstall(ab));
		}

		public static bool AppLaunch(AnalyticsBuilder ab = null){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.AppLaunch(ab));
		}

		public static bool RegistrationCompleted(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.RegistrationCompleted(ab));
		}

		public static bool RegistrationFail(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.RegistrationFail(ab));
		}

		public static bool TutorialCompleted(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.TutorialCompleted(ab));
		}

		public static bool LevelStarted(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelStarted(ab));
		}

		public static bool LevelRestarted(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelRestarted(ab));
		}

		public static bool LevelExited(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelExited(ab));
		}

		public static bool LevelCompleted(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelCompleted(ab));
		}

		public static bool LevelLost(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelLost(ab));
		}

		public static bool LevelDuration(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.LevelDuration(ab));
		}

		public static bool PurchaseStart(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.PurchaseStart(ab));
		}

		public static bool PurchaseSuccess(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.PurchaseSuccess(ab));
		}

		public static bool PurchaseFail(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.PurchaseFail(ab));
		}
		
		public static bool SocialInvite(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.SocialInvite(ab));
		}

		public static bool SocialRequest(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.SocialRequest(ab));
		}

		public static bool SessionDuration(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.SessionDuration(ab));
		}
		
		public static bool SessionStart(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.SessionStart(ab));
		}
		
		public static bool SessionEnd(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.SessionEnd(ab));
		}
		
		public static bool Error(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.Error(ab));
		}

		public static bool ButtonClicked(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.ButtonClicked(ab));
		}

		public static bool ItemUsed(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.ItemUsed(ab));
		}
		
		public static bool CurrencyChanged(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.CurrencyChanged(ab));
		}

		public static bool AdEvent(AnalyticsBuilder ab){
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.AdEvent(ab));
		}

		/// <summary>
		/// Takes a name, a count and optional string parts instead of a builder, and passes them
		/// unchanged to each backend.
		/// </summary>
		public static bool CustomEvent(string eventName, int count, string[] data = null)
		{
			return Get().AnaliticsTypes.Aggregate(true, (current, AS) => current & AS.CustomEvent(eventName, count, data));
		}
	}
}
