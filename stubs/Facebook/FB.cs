// Stand-in for the Facebook SDK's FB (Facebook SDK for Unity 6.x): a local sign-in service. Login signs in one local user
// (id and access token made on this machine) and API answers the Graph queries the game makes from that user and the
// friends a test added; there is no network.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class FB : ScriptableObject
{
    private class Profile
    {
        public string Id;
        public string FirstName;
    }

    private static readonly List<Profile> friends = new List<Profile>();
    private static Profile user;
    private static int postCount;

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn
    {
        get { return user != null; }
    }

    public static string UserId
    {
        get { return user != null ? user.Id : string.Empty; }
    }

    public static string AccessToken { get; private set; } = string.Empty;

    public static void Init(InitDelegate onInitComplete)
    {
        IsInitialized = true;
        if (onInitComplete != null)
        {
            onInitComplete();
        }
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        FBResult result;
        if (!IsInitialized)
        {
            result = new FBResult("{\"is_logged_in\":false}", "FB.Init has not been called");
        }
        else
        {
            user = LocalUser();
            AccessToken = Guid.NewGuid().ToString("N");
            var text = new JObject { { "is_logged_in", true }, { "user_id", user.Id }, { "access_token", AccessToken } };
            result = new FBResult(text.ToString(Formatting.None), null);
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    public static void Logout()
    {
        user = null;
        AccessToken = string.Empty;
    }

    // Answers "/me" and "/me/friends", with an optional "fields=" list (e.g. "id,first_name,picture.width(80).height(80)")
    // and "limit=". Fields the local user has no value for (email, gender, birthday, a picture url) are left out, as Graph does.
    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        FBResult result;
        string path = query.Split('?')[0].TrimEnd('/');
        Dictionary<string, string> parameters = ParseParameters(query);
        string fields;
        parameters.TryGetValue("fields", out fields);
        if (!IsLoggedIn)
        {
            result = GraphError("An active access token must be used to query information about the current user.");
        }
        else if (path == "/me")
        {
            result = new FBResult(Describe(user, fields).ToString(Formatting.None), null);
        }
        else if (path == "/me/friends")
        {
            string limitText;
            int limit;
            if (!parameters.TryGetValue("limit", out limitText) || !int.TryParse(limitText, out limit))
            {
                limit = int.MaxValue;
            }
            var data = new JArray(friends.Take(limit).Select(f => Describe(f, fields)));
            var reply = new JObject { { "data", data }, { "summary", new JObject { { "total_count", friends.Count } } } };
            result = new FBResult(reply.ToString(Formatting.None), null);
        }
        else
        {
            result = GraphError("Unsupported get request: " + path);
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", FacebookDelegate callback = null)
    {
        // Without a signed-in user nobody can post, so the dialog ends as cancelled.
        FBResult result = IsLoggedIn
            ? new FBResult(new JObject { { "post_id", user.Id + "_" + (++postCount) } }.ToString(Formatting.None), null)
            : new FBResult("{\"cancelled\":true}", null);
        if (callback != null)
        {
            callback(result);
        }
    }

    // Test/host side, not part of the SDK: adds a friend (who also plays the game) that "/me/friends" will list.
    public static void AddTestFriend(string id, string name)
    {
        friends.Add(new Profile { Id = id, FirstName = name });
    }

    // Host side: forgets the session and the friends, as a fresh start of the program.
    internal static void ResetState()
    {
        Logout();
        friends.Clear();
        IsInitialized = false;
    }

    private static Profile LocalUser()
    {
        // A stable numeric id for this machine's user, so the same person signs in as the same id.
        string name = Environment.UserName;
        ulong hash = 14695981039346656037UL;
        foreach (char c in name)
        {
            hash = (hash ^ c) * 1099511628211UL;
        }
        return new Profile { Id = "10" + (hash % 10000000000000UL).ToString("D13"), FirstName = name };
    }

    private static JObject Describe(Profile profile, string fields)
    {
        var result = new JObject();
        string[] names = string.IsNullOrEmpty(fields) ? new[] { "id", "name" } : fields.Split(',');
        foreach (string spec in names)
        {
            string[] parts = spec.Trim().Split('.');
            switch (parts[0])
            {
                case "id":
                    result["id"] = profile.Id;
                    break;
                case "name":
                case "first_name":
                    result[parts[0]] = profile.FirstName;
                    break;
                case "installed":
                    result["installed"] = true;
                    break;
                case "picture":
                    int width = Modifier(parts, "width", 50);
                    int height = Modifier(parts, "height", width);
                    result["picture"] = new JObject { { "data", new JObject { { "width", width }, { "height", height }, { "is_silhouette", true } } } };
                    break;
            }
        }
        return result;
    }

    private static int Modifier(string[] parts, string name, int fallback)
    {
        foreach (string part in parts)
        {
            int value;
            if (part.StartsWith(name + "(") && part.EndsWith(")") && int.TryParse(part.Substring(name.Length + 1, part.Length - name.Length - 2), out value))
            {
                return value;
            }
        }
        return fallback;
    }

    private static Dictionary<string, string> ParseParameters(string query)
    {
        var parameters = new Dictionary<string, string>();
        int start = query.IndexOf('?');
        if (start >= 0)
        {
            foreach (string pair in query.Substring(start + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    parameters[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
            }
        }
        return parameters;
    }

    private static FBResult GraphError(string message)
    {
        var body = new JObject { { "error", new JObject { { "message", message }, { "type", "OAuthException" } } } };
        return new FBResult(body.ToString(Formatting.None), message);
    }
}
