/*
 * Turns the builder-based event calls into GameAnalytics SDK calls. Each implemented method first
 * checks the builder for the keys it needs and returns false without sending when that check
 * fails. Otherwise it reads those values, builds the event name or amount, sends one design,
 * progression, business or resource event and returns true. Methods with no mapping return true
 * without sending, which keeps the combined result in Analytics true.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace Widow.Analytics
{
    public class AnalyticsTypeGameAnalytics : AnalyticsType
    {
        public AnalyticsTypeGameAnalytics() { }

        /// <summary>
        /// Fixed labels used in design event names or as the second progression level.
        /// </summary>
        private struct ParticularEvents
        {
            public const string RegistrationSuccessEvent = "Registration Success";
            public const string RegistrationFailedEvent = "Registration Failed";
            public const string TutorialCompletedEvent = "Tutorial Completed";
            public const string LevelStartedEvent = "Level Started";
            public const string LevelRestartedEvent = "Level Restarted";
            public const string LevelExitedEvent = "Level Exited";
            public const string LevelLostEvent = "Level Lost";
            public const string LevelDurationEvent = "Level Duration";
            public const string LevelCompletedEvent = "Level Completed";
            public const string PurchaseFailedEvent = "Purchase Failed";
            public const string SessionStartEvent = "Session Start";
            public const string SessionDurationEvent = "Session Duration";
            public const string SessionEndEvent = "Session End";
			public const string GainCredits = "Gain Credits";
			public const string Ad = "Ad";
        }

        public override bool AppInstall(AnalyticsBuilder ab){
            return true;
        }

        public override bool AppLaunch(AnalyticsBuilder ab){
            return true;
        }

        public override bool RegistrationCompleted(AnalyticsBuilder ab){
            // A false here flows through the AND fold in Analytics, so the caller sees the whole
            // send as failed.
            if (!ab.assert(new DataType[] { DataType.RegisteringTo }))
            {
                return false;
            }

            // The name is label, space, value text: RegisteringTo "Email" gives "Registration
            // Success Email", sent with value 1, while the failure path below sends 0.
            GameAnalytics.NewDesignEvent(ParticularEvents.RegistrationSuccessEvent + " " + ab[DataType.RegisteringTo], 1);
            return true;
        }

        public override bool RegistrationFail(AnalyticsBuilder ab){
            if (!ab.assert(new DataType[] { DataType.RegisteringTo }))
            {
                return false;
            }

            GameAnalytics.NewDesignEvent(ParticularEvents.RegistrationFailedEvent + " " + ab[DataType.RegisteringTo], 0);
            return true;
        }

        public override bool TutorialCompleted(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName }))
            {
                return false;
            }

            // Progression levels are the level name, then the fixed label, then an empty third
            // level; tutorial completion and level start always send a score of 0.
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, ab[DataType.LevelName].ToString(), ParticularEvents.TutorialCompletedEvent, "", 0);
            return true;
        }

        public override bool LevelStarted(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName}))
            {
                return false;
            }

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, ab[DataType.LevelName].ToString(), ParticularEvents.LevelStartedEvent, "", 0);
            return true;
        }
        
        public override bool LevelRestarted(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName, DataType.Score}))
            {
                return false;
            }
            // Restart, exit and loss are all sent with Fail status and differ only in the label in
            // the second level; the Score value is cast to int and sent as the score.
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, ab[DataType.LevelName].ToString(), ParticularEvents.LevelRestartedEvent, "", (int)ab[DataType.Score]);
             
            return true;
        }
        
        public override bool LevelExited(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName, DataType.Score}))
            {
                return false;
            }

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, ab[DataType.LevelName].ToString(), ParticularEvents.LevelExitedEvent, "", (int)ab[DataType.Score]);
            
            return true;
        }
        
        public override bool LevelCompleted(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName, DataType.Score }))
            {
                return false;
            }

            // Complete status like tutorial completion, but carrying the level's score instead of
            // 0.
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, ab[DataType.LevelName].ToString(), ParticularEvents.LevelCompletedEvent, "", (int)ab[DataType.Score]);
            
            return true;
        }

        public override bool LevelLost(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.LevelName, DataType.Score }))
            {
                return false;
            }

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, ab[DataType.LevelName].ToString(), ParticularEvents.LevelLostEvent, "", (int)ab[DataType.Score]);
            
            return true;
        }

        public override bool LevelDuration(AnalyticsBuilder ab){
            return true;
        }

        public override bool PurchaseStart(AnalyticsBuilder ab){
            return true;
        }

        public override bool PurchaseSuccess(AnalyticsBuilder ab) {
            // All five keys must pass the check before anything is sent.
            if (!ab.assert(new DataType[] { DataType.ItemName, DataType.ItemID, DataType.Currency, DataType.ItemAmount, DataType.ItemCost }))
            {
                return false;
            }
            // Cost text is parsed with the invariant culture, so a dot is the decimal mark, then
            // multiplied by 100 and truncated to int: "2.50" gives 250. Text that is not a number
            // makes double.Parse throw instead of returning false.
            GameAnalytics.NewBusinessEventGooglePlay(ab[DataType.Currency].ToString(), (int)(double.Parse(ab[DataType.ItemCost].ToString(), System.Globalization.CultureInfo.InvariantCulture) * 100), ab[DataType.ItemID].ToString(), ab[DataType.ItemName].ToString(), "", "", "");
            return true;
        }

        public override bool PurchaseFail(AnalyticsBuilder ab) {
            return true;
        }

        public override bool SocialInvite(AnalyticsBuilder ab) {
            return true;
        }

        public override bool SocialRequest(AnalyticsBuilder ab) {
            return true;
        }

        public override bool SessionDuration(AnalyticsBuilder ab){
            return true;
        }

        public override bool SessionStart(AnalyticsBuilder ab) {
            return true;
        }

        public override bool SessionEnd(AnalyticsBuilder ab) {
            return true;
        }

        public override bool Error(AnalyticsBuilder ab) {
            return true;
        }

        public override bool ButtonClicked(AnalyticsBuilder ab) {
            return true;
        }

        public override bool ItemUsed(AnalyticsBuilder ab) {
            return true;
        }

        public override bool CurrencyChanged(AnalyticsBuilder ab) {
            if (!ab.assert(new DataType[] { DataType.CurrencyChangeAmount }))
            {
                return false;
            }

            // TryParse uses the current culture and leaves val at 0 when it fails, so unparsable
            // text ends in the zero check below.
            float val = 0;

            float.TryParse(ab[DataType.CurrencyChangeAmount].ToString(), out val);

            string ItemID = "";
            string ReasonSpentFor = "";

            // SpentReason and ItemID are optional: they are read through GetVal and stay empty
            // strings when it returns null.
            if (ab.GetVal(DataType.SpentReason)!=null)
            {
                ReasonSpentFor = ab[DataType.SpentReason].ToString();
            }

            if (ab.GetVal(DataType.ItemID) != null)
            {
                ItemID = ab[DataType.ItemID].ToString();
            }
            

            // A zero change is neither a gain nor a spend, so it is logged as a warning and
            // reported as failure.
            if (val == 0)
            {
                Debug.LogWarning("Logging CurrencyChanged as 0, D'oh!");
                return false;
            }

            // The sign picks the flow: "30" sends a Source of 30 Crystals, "-30" a Sink with the
            // amount -30 passed unchanged.
            if (val > 0) {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Crystals", val, ReasonSpentFor, ItemID);
            }
            else {
                GameAnalytics.NewResourceEvent(GAResourceFlowType.Sink, "Crystals", val, ReasonSpentFor, ItemID);
            }
            return true;
        }

        public override bool AdEvent(AnalyticsBuilder ab)
        {
            return true;
        }
        
        public override bool CustomEvent(string eventName, int count, string[] data = null)
        {
            // Parts are joined with colons after the name, so "Shop" with {"Open","Gems"} becomes
            // "Shop:Open:Gems"; an empty array leaves a trailing colon, and count is not sent.
            if (data != null)
            {
                GameAnalytics.NewDesignEvent(eventName + ":" + string.Join(":", data));
            }
            else
            {
                GameAnalytics.NewDesignEvent(eventName);
            }
            return true;
        }
    }
}
