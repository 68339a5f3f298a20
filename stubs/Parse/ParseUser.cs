// Stand-in for the Parse SDK's ParseUser (Parse Unity SDK): a row of the "_User" class; CurrentUser is set by
// ParseFacebookUtils.LogInAsync and cleared by LogOutAsync.
using System.Threading.Tasks;

namespace Parse
{
    public class ParseUser : ParseObject
    {
        internal const string UserClassName = "_User";

        internal ParseUser()
            : base(UserClassName)
        {
        }

        public static ParseUser CurrentUser { get; internal set; }

        public static Task LogOutAsync()
        {
            CurrentUser = null;
            return Task.CompletedTask;
        }
    }
}
