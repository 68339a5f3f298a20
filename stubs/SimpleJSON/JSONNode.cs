// Stand-in for SimpleJSON's JSONNode and JSONArray (SimpleJSON): read-only view of a Newtonsoft JToken.
// A missing key or index gives a node that reads as null (string), 0 (AsInt) and is not an array, and can be indexed further.
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public class JSONNode
    {
        private readonly JToken token;

        internal JSONNode(JToken token)
        {
            this.token = token;
        }

        internal static JSONNode Wrap(JToken token)
        {
            return token is JArray ? new JSONArray(token) : new JSONNode(token);
        }

        public JSONNode this[string aKey]
        {
            get
            {
                JObject obj = token as JObject;
                // A missing key gives a node object, never null. This class does not overload ==,
                // so node == null is false for such a node. SimpleJSON overloads == so that a
                // missing node equals null.
                return Wrap(obj != null ? obj[aKey] : null);
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                JArray array = token as JArray;
                return Wrap(array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null);
            }
        }

        public int Count
        {
            get
            {
                JContainer container = token as JContainer;
                return container != null ? container.Count : 0;
            }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        public int AsInt
        {
            get
            {
                int value;
                string text = this;
                return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
            }
        }

        public static implicit operator string(JSONNode d)
        {
            if (d == null || d.token == null || d.token.Type == JTokenType.Null)
            {
                return null;
            }
            JValue value = d.token as JValue;
            if (value == null)
            {
                return string.Empty;
            }
            if (value.Type == JTokenType.Boolean)
            {
                return (bool)value.Value ? "true" : "false";
            }
            return System.Convert.ToString(value.Value, CultureInfo.InvariantCulture);
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JToken token) : base(token)
        {
        }
    }
}
