// Stand-in for the SimpleJSON script (SimpleJSON): JSON.Parse hands the text to Newtonsoft and wraps the JToken.
// Invalid text throws, as SimpleJSON's parser does.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            using (var reader = new JsonTextReader(new StringReader(aJSON)) { DateParseHandling = DateParseHandling.None })
            {
                return JSONNode.Wrap(JToken.ReadFrom(reader));
            }
        }
    }
}
