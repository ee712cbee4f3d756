/*
 * Base class for analytics backends, with one virtual method per event. Each event method takes an
 * AnalyticsBuilder holding that event's fields and returns a bool. Every base implementation
 * ignores its arguments and returns true. A subclass therefore overrides only the events it
 * reports, and the rest count as success. CustomEvent takes a name, a count and an optional string
 * array instead of a builder. AnalyticsTypeGoogleAnalytics derives from it without overriding
 * anything.
 */
using UnityEngine;

namespace Widow.Analytics
{
    public class AnalyticsType
    {
        public AnalyticsType() { }

        public virtual bool AppInstall(AnalyticsBuilder ab) { return true; }
        public virtual bool AppLaunch(AnalyticsBuilder ab) { return true; }
        public virtual bool RegistrationCompleted(AnalyticsBuilder ab) { return true; }
        public virtual bool RegistrationFail(AnalyticsBuilder ab) { return true; }
        public virtual bool TutorialCompleted(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelStarted(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelRestarted(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelExited(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelLost(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelCompleted(AnalyticsBuilder ab) { return true; }
        public virtual bool LevelDuration(AnalyticsBuilder ab) { return true; }
        public virtual bool PurchaseStart(AnalyticsBuilder ab) { return true; }
        public virtual bool PurchaseSuccess(AnalyticsBuilder ab) { return true; }
        public virtual bool PurchaseFail(AnalyticsBuilder ab) { return true; }
        public virtual bool SocialInvite(AnalyticsBuilder ab) { return true; }
        public virtual bool SocialRequest(AnalyticsBuilder ab) { return true; }
        public virtual bool SessionDuration(AnalyticsBuilder ab) { return true; }
        public virtual bool SessionStart(AnalyticsBuilder ab) { return true; }
        public virtual bool SessionEnd(AnalyticsBuilder ab) { return true; }
        public virtual bool Error(AnalyticsBuilder ab) { return true; }
        public virtual bool ButtonClicked(AnalyticsBuilder ab) { return true; }
        public virtual bool ItemUsed(AnalyticsBuilder ab) { return true; }
        public virtual bool CurrencyChanged(AnalyticsBuilder ab) { return true; }
        public virtual bool AdEvent(AnalyticsBuilder ab) { return true; }


        /// <summary>
        /// data defaults to null, so an override must handle a null array when callers omit it.
        /// </summary>
        public virtual bool CustomEvent(string eventName, int count, string[] data = null) { return true; }
    }
}
