// Stand-in for the Parse SDK's ParseFacebookUtils (Parse Unity SDK): signs in to the in-process store with the Facebook
// stand-in's session, finding the ParseUser linked to that Facebook id or creating one, and makes it the CurrentUser.
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Parse
{
    public static class ParseFacebookUtils
    {
        private const string FacebookIdKey = "facebookId";

        public static Task<ParseUser> LogInAsync(string facebookId, string accessToken, DateTime expiration)
        {
            if (string.IsNullOrEmpty(facebookId) || !FB.IsLoggedIn || facebookId != FB.UserId || accessToken != FB.AccessToken)
            {
                return Task.FromException<ParseUser>(new InvalidOperationException("Invalid Facebook session for id " + facebookId));
            }
            ParseUser user;
            lock (ParseObject.StoreLock)
            {
                user = ParseObject.GetQuery(ParseUser.UserClassName).WhereMatches(FacebookIdKey, "^" + Regex.Escape(facebookId) + "$").FirstOrDefaultAsync().Result as ParseUser;
                if (user == null)
                {
                    user = new ParseUser();
                    user[FacebookIdKey] = facebookId;
                    user.SaveAsync();
                }
            }
            ParseUser.CurrentUser = user;
            return Task.FromResult(user);
        }
    }
}
