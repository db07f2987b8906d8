using System;
using System.Collections.Generic;

namespace YoutubeProvider {
    public static class KeyedSeralizer {

        /// <summary>
        /// Parses "key=value;key=value"; returns null for null or empty input, and the first value
        /// wins for duplicate keys. A pair without a key or a value is skipped.
        /// </summary>
        public static Dictionary<String, String> Deserialize(string selections) {
            if (!String.IsNullOrEmpty(selections)) {
                var keyedVlaues = new Dictionary<string, string>();
                string[] pairs = selections.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var pair in pairs) {
                    string[] subItems = pair.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (subItems.Length > 1 && !keyedVlaues.ContainsKey(subItems[0]))
                        keyedVlaues.Add(subItems[0], subItems[1]);
                }
                return keyedVlaues;
            }
            return null;
        }
    }
}
