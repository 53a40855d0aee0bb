using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Framework
{
    /// <summary>
    /// Reads the values of a reply (the Dictionary that MiniJSON makes of the reply JSON) into the
    /// fields of a response. Each ParseX takes the key of one value; a missing key leaves the field
    /// as it is and appends "convert error KEY" to the log. A value that cannot become the field's
    /// type throws (the facade turns that into a JSONFormatException). The response parsers in
    /// Telrorex.Network.ServerResponseParseHelperExtension are built on these, and extend this class.
    /// </summary>
    public class ServerResponseParseHelper
    {
        /// <summary>
        /// The fields every reply has at its top level: res_code, client_wait and, with an error,
        /// res_msg.
        /// </summary>
        public static void ParseClass_ServerWebResponse(Dictionary<string, object> dictionary, ServerWebResponse target, ref StringBuilder stringBuilder)
        {
            ParseInt(dictionary, "res_code", ref target.res_code, ref stringBuilder);
            ParseInt(dictionary, "client_wait", ref target.client_wait, ref stringBuilder);
            if (dictionary.ContainsKey("res_msg")) {
                ParseString(dictionary, "res_msg", ref target.res_msg, ref stringBuilder);
            }
        }

        public static void ParseInt(Dictionary<string, object> dictionary, string stName, ref int target, ref StringBuilder stringBuilder)
        {
            object value;
            if (dictionary.TryGetValue(stName, out value) && value != null) {
                target = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            } else {
                stringBuilder.AppendLine("convert error " + stName);
            }
        }

        public static void ParseLong(Dictionary<string, object> dictionary, string stName, ref long target, ref StringBuilder stringBuilder)
        {
            object value;
            if (dictionary.TryGetValue(stName, out value) && value != null) {
                target = Convert.ToInt64(value, CultureInfo.InvariantCulture);
            } else {
                stringBuilder.AppendLine("convert error " + stName);
            }
        }

        public static void ParseDouble(Dictionary<string, object> dictionary, string stName, ref double target, ref StringBuilder stringBuilder)
        {
            object value;
            if (dictionary.TryGetValue(stName, out value) && value != null) {
                target = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            } else {
                stringBuilder.AppendLine("convert error " + stName);
            }
        }

        /// <summary>
        /// A JSON null gives null; a number gives its text.
        /// </summary>
        public static void ParseString(Dictionary<string, object> dictionary, string stName, ref string target, ref StringBuilder stringBuilder)
        {
            object value;
            if (dictionary.TryGetValue(stName, out value)) {
                target = (value == null) ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            } else {
                stringBuilder.AppendLine("convert error " + stName);
            }
        }

        public static void ParseIntArray(Dictionary<string, object> dictionary, string stName, ref int[] target, ref StringBuilder stringBuilder)
        {
            List<object> list;
            if (TryGetList(dictionary, stName, out list, ref stringBuilder)) {
                target = (list == null) ? null : list.ConvertAll(item => Convert.ToInt32(item, CultureInfo.InvariantCulture)).ToArray();
            }
        }

        public static void ParseLongArray(Dictionary<string, object> dictionary, string stName, ref long[] target, ref StringBuilder stringBuilder)
        {
            List<object> list;
            if (TryGetList(dictionary, stName, out list, ref stringBuilder)) {
                target = (list == null) ? null : list.ConvertAll(item => Convert.ToInt64(item, CultureInfo.InvariantCulture)).ToArray();
            }
        }

        public static void ParseStringArray(Dictionary<string, object> dictionary, string stName, ref string[] target, ref StringBuilder stringBuilder)
        {
            List<object> list;
            if (TryGetList(dictionary, stName, out list, ref stringBuilder)) {
                target = (list == null) ? null : list.ConvertAll(item => (item == null) ? null : Convert.ToString(item, CultureInfo.InvariantCulture)).ToArray();
            }
        }

        /// <summary>
        /// The list under the key (null for a JSON null); false, logged, when the key is missing.
        /// </summary>
        private static bool TryGetList(Dictionary<string, object> dictionary, string stName, out List<object> list, ref StringBuilder stringBuilder)
        {
            object value;
            if (!dictionary.TryGetValue(stName, out value)) {
                stringBuilder.AppendLine("convert error " + stName);
                list = null;
                return false;
            }
            list = (List<object>)value;
            return true;
        }
    }
}
