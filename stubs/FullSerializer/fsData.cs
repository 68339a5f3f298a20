// Stand-in for FullSerializer's fsData (FullSerializer): one parsed or serialized JSON value, held as a Newtonsoft JToken.
using Newtonsoft.Json.Linq;

namespace FullSerializer
{
    public sealed class fsData
    {
        internal readonly JToken Token;
        internal readonly string ParseError;

        internal fsData(JToken token)
        {
            Token = token;
        }

        internal fsData(string parseError)
        {
            ParseError = parseError;
        }
    }
}
