// Stand-in for the Parse SDK's ParseObject (Parse Unity SDK): the game's server rows, kept in an in-process store by class
// name. SaveAsync copies the object's values and ACL into the store (assigning an ObjectId the first time); queries hand
// back fresh copies, so nothing changes in the store until it is saved. Tasks come back already completed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        internal sealed class Row
        {
            public string ObjectId;
            public Dictionary<string, object> Values;
            public ParseACL Acl;
        }

        internal static readonly object StoreLock = new object();
        internal static readonly Dictionary<string, List<Row>> Store = new Dictionary<string, List<Row>>();
        private static readonly Random random = new Random();

        internal readonly string ClassName;
        internal string ObjectId;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal ParseACL Acl;

        public ParseObject(string className)
        {
            ClassName = className;
        }

        /// <summary>
        /// The indexer is write-only here, and so is ACL below. The Parse SDK's ParseObject lets
        /// both be read as well.
        /// </summary>
        public object this[string key]
        {
            set { Values[key] = value; }
        }

        public ParseACL ACL
        {
            set { Acl = value; }
        }

        public T Get<T>(string key)
        {
            object value = Values[key];
            if (value is T || value == null)
            {
                return (T)value;
            }
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public bool ContainsKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public Task SaveAsync()
        {
            lock (StoreLock)
            {
                Row row = ObjectId == null ? null : Find(ClassName, ObjectId);
                if (row != null && !CanWrite(row.Acl))
                {
                    return Task.FromException(new InvalidOperationException("Object not found for update (no write access): " + ClassName + " " + ObjectId));
                }
                if (row == null)
                {
                    // An object whose ObjectId has no stored row, for example after ResetForTest,
                    // is stored as a new row under that id. A Parse server fails such an update
                    // because the object is not found.
                    ObjectId = ObjectId ?? NewObjectId();
                    row = new Row { ObjectId = ObjectId };
                    List<Row> rows;
                    if (!Store.TryGetValue(ClassName, out rows))
                    {
                        Store[ClassName] = rows = new List<Row>();
                    }
                    rows.Add(row);
                }
                row.Values = new Dictionary<string, object>(Values);
                row.Acl = Acl;
            }
            return Task.CompletedTask;
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(className);
        }

        // Test/host side, not part of the SDK: empties the store and signs the current user out.
        public static void ResetForTest()
        {
            lock (StoreLock)
            {
                Store.Clear();
            }
            ParseUser.CurrentUser = null;
        }

        internal static Row Find(string className, string objectId)
        {
            List<Row> rows;
            return Store.TryGetValue(className, out rows) ? rows.Find(r => r.ObjectId == objectId) : null;
        }

        internal static ParseObject FromRow(string className, Row row)
        {
            ParseObject result = className == ParseUser.UserClassName ? new ParseUser() : new ParseObject(className);
            result.ObjectId = row.ObjectId;
            result.Acl = row.Acl;
            foreach (KeyValuePair<string, object> pair in row.Values)
            {
                result.Values[pair.Key] = pair.Value;
            }
            return result;
        }

        internal static bool CanRead(ParseACL acl)
        {
            return acl == null || acl.PublicReadAccess || IsOwner(acl);
        }

        private static bool CanWrite(ParseACL acl)
        {
            return acl == null || acl.PublicWriteAccess || IsOwner(acl);
        }

        private static bool IsOwner(ParseACL acl)
        {
            return acl.OwnerId != null && ParseUser.CurrentUser != null && acl.OwnerId == ParseUser.CurrentUser.ObjectId;
        }

        private static string NewObjectId()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            var id = new char[10];
            lock (random)
            {
                for (int i = 0; i < id.Length; i++)
                {
                    id[i] = chars[random.Next(chars.Length)];
                }
            }
            return new string(id);
        }
    }
}
