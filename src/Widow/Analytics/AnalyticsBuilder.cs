/*
 * Collects analytics fields keyed by DataType through chained Add calls, which the AnalyticsType
 * methods receive. Code can check required keys with assert and read values. Add throws on a
 * duplicate key. GetVal returns null for a missing key, while the indexer throws
 * KeyNotFoundException.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Widow.Analytics {
 	public class AnalyticsBuilder {

        private Dictionary<DataType, System.Object> data;

        public AnalyticsBuilder()
        {
            data = new Dictionary<DataType, System.Object>();
        }

        public AnalyticsBuilder Add(DataType dataType, System.Object val) {

            data.Add(dataType, val);

            return this;
        }

        /// <summary>
        /// Stops at the first missing key, so only that key is logged.
        /// </summary>
        public bool assert(DataType[] typesToAssert)
        {
            foreach (var item in typesToAssert)
            {
                if (!data.ContainsKey(item))
                {
                    Debug.LogError("Analytics Assertion failed for " + item);
                    return false;
                }
            }
            return true;
        }

        public System.Object GetVal(DataType dataType)
        {
            if (data.ContainsKey(dataType))
                return data[dataType];
            return null;
        }

        public System.Object this[DataType i]
        {
            get { return data[i]; }
        }
    }
}
