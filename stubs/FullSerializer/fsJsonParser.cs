// Stand-in for FullSerializer's fsJsonParser (FullSerializer): parses JSON text with Newtonsoft.
// Invalid text does not throw: it gives an fsData that carries the error, and deserializing it gives a failed fsResult.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    public static class fsJsonParser
    {
        public static fsData Parse(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return new fsData("No input to parse");
            }
            try
            {
                using (var reader = new JsonTextReader(new StringReader(input)) { DateParseHandling = DateParseHandling.None })
                {
                    JToken token = JToken.ReadFrom(reader);
                    if (reader.Read())
                    {
                        return new fsData("Unexpected text after the JSON value at line " + reader.LineNumber + ", position " + reader.LinePosition);
                    }
                    return new fsData(token);
                }
            }
            catch (JsonException e)
            {
                return new fsData(e.Message);
            }
        }
    }
}
