// Stand-in for the Parse SDK's ParseQuery<T> (Parse Unity SDK): filters the in-process store of ParseObject's class.
// Each Where/Or gives a new query; rows the current user may not read (ACL) are never returned.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        private readonly string className;
        private readonly List<Func<Dictionary<string, object>, bool>> constraints;

        internal ParseQuery(string className)
            : this(className, new List<Func<Dictionary<string, object>, bool>>())
        {
        }

        private ParseQuery(string className, List<Func<Dictionary<string, object>, bool>> constraints)
        {
            this.className = className;
            this.constraints = constraints;
        }

        public ParseQuery<T> WhereMatches(string key, string regex)
        {
            var pattern = new Regex(regex);
            return With(values =>
            {
                object value;
                return values.TryGetValue(key, out value) && value is string && pattern.IsMatch((string)value);
            });
        }

        public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
        {
            List<object> allowed = values.Cast<object>().ToList();
            return With(row =>
            {
                object value;
                return row.TryGetValue(key, out value) && allowed.Any(a => Equals(a, value));
            });
        }

        // Matches rows that meet this query's own constraints and at least one of the given queries.
        public ParseQuery<T> Or(IEnumerable<ParseQuery<T>> queries)
        {
            List<ParseQuery<T>> alternatives = queries.ToList();
            if (alternatives.Any(q => q.className != className))
            {
                throw new ArgumentException("All queries in an Or must be on the same class");
            }
            return With(row => alternatives.Any(q => q.Matches(row)));
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            return Task.FromResult<IEnumerable<T>>(Run());
        }

        public Task<T> FirstOrDefaultAsync()
        {
            return Task.FromResult(Run().FirstOrDefault());
        }

        private ParseQuery<T> With(Func<Dictionary<string, object>, bool> constraint)
        {
            return new ParseQuery<T>(className, new List<Func<Dictionary<string, object>, bool>>(constraints) { constraint });
        }

        private bool Matches(Dictionary<string, object> values)
        {
            return constraints.All(c => c(values));
        }

        private List<T> Run()
        {
            lock (ParseObject.StoreLock)
            {
                List<ParseObject.Row> rows;
                if (!ParseObject.Store.TryGetValue(className, out rows))
                {
                    return new List<T>();
                }
                // No limit applies here, so every readable matching row comes back. A Parse server
                // returns at most 100 rows unless the query sets its own limit.
                return rows.Where(r => ParseObject.CanRead(r.Acl) && Matches(r.Values))
                    .Select(r => (T)ParseObject.FromRow(className, r))
                    .ToList();
            }
        }
    }
}
