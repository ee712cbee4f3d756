/*
 * Inherits every event method unchanged, so each call returns true.
 */
using UnityEngine;

namespace Widow.Analytics
{
    public class AnalyticsTypeGoogleAnalytics : AnalyticsType
    {
        public AnalyticsTypeGoogleAnalytics() { }
    }
}
