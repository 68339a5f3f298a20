// Stand-in for the Parse SDK's ParseACL (Parse Unity SDK): owner plus public read/write flags, enforced by the in-process
// store (reads by queries, writes by SaveAsync).
namespace Parse
{
    public class ParseACL
    {
        internal readonly string OwnerId;

        public ParseACL(ParseUser owner)
        {
            OwnerId = owner != null ? owner.ObjectId : null;
        }

        public bool PublicReadAccess { get; set; }

        public bool PublicWriteAccess { get; set; }
    }
}
