// Stand-in for Unibill's Unibill.Impl.Util (Unibill): file helper used for downloaded content.
using System.IO;

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
