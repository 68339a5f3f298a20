// Stand-in for FullSerializer's fsJsonPrinter (FullSerializer): writes an fsData as JSON text.
using Newtonsoft.Json;

namespace FullSerializer
{
    public static class fsJsonPrinter
    {
        public static string CompressedJson(fsData data)
        {
            return data.Token.ToString(Formatting.None);
        }
    }
}
