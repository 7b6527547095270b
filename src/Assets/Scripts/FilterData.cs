/*
 * Converts filter entries, each a target id and a value, to and from string-keyed dictionaries,
 * one at a time or as lists. Parsing expects both numbers boxed as long, so a dictionary holding
 * boxed int values throws InvalidCastException.
 */
using System.Collections.Generic;

namespace jp.co.lanvivia.physics.craft
{
    public class FilterData
    {
        public FilterData() { }
        public int TargetID { get; set; }
        public int Value { get; set; }

        /// <summary>
        /// Adds to the caller's dictionary instead of returning a new one; Dictionary.Add throws
        /// ArgumentException if either key is already present.
        /// </summary>
        public void ToJSON(Dictionary<string, object> target)
        {
            target.Add("target_id", TargetID);
            target.Add("value", Value);
        }

        /// <summary>
        /// Missing keys throw KeyNotFoundException, and the method returns true whenever it
        /// returns. Outside a checked context, a long beyond int range wraps, e.g. 4294967296
        /// becomes 0.
        /// </summary>
        public bool ParseFromJSON(Dictionary<string, object> json)
        {
            TargetID = (int)(long)json["target_id"];
            Value = (int)(long)json["value"];
            return true;
        }

        public static List<Dictionary<string, object>> ToJsonArray(List<FilterData> src)
        {
            var resultArray = new List<Dictionary<string, object>>();
            foreach (var data in src)
            {
                var element = new Dictionary<string, object>();
                data.ToJSON(element);
                resultArray.Add(element);
            }
            return resultArray;
        }

        /// <summary>
        /// The foreach casts each element to Dictionary&lt;string, object&gt;, so any other element
        /// type throws InvalidCastException.
        /// </summary>
        public static List<FilterData> ParseFromJsonArray(List<object> jsonArray)
        {
            var resultArray = new List<FilterData>();
            foreach (Dictionary<string, object> json in jsonArray)
            {
                var data = new FilterData();
                data.ParseFromJSON(json);
                resultArray.Add(data);
            }
            return resultArray;
        }
    }
}
