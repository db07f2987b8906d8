using System;
using System.Collections.Generic;

namespace YoutubeProvider {
    public static class KeyedSeralizer {

        /// <summary>
        /// Parses "key=value;key=value"; returns null for null or empty input, and the first value
        /// wins for duplicate keys.
        /// </summary>
        public static Dictionary<String, String> Deserialize(string selections) {
            if (!String.IsNullOrEmpty(selections)) {
                var keyedVlaues = new Dictionary<string, string>();
                string[] pairs = selections.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var pair in pairs) {
                    // A pair without a value leaves one item, so indexing subItems[1] throws.
                    string[] subItems = pair.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!keyedVlaues.ContainsKey(subItems[0]))
                        keyedVlaues.Add(subItems[0], subItems[1]);
                }
                return keyedVlaues;
            }
            return null;
        }
    }
}
