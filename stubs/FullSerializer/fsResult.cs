// Stand-in for FullSerializer's fsResult (FullSerializer): success or failure of a parse or (de)serialization.
using System;

namespace FullSerializer
{
    /// <summary>
    /// Holds at most one error message and no warnings, unlike FullSerializer's fsResult, which
    /// keeps a list of messages.
    /// </summary>
    public struct fsResult
    {
        private readonly string error;

        private fsResult(string error)
        {
            this.error = error;
        }

        internal static fsResult Success
        {
            get { return new fsResult(null); }
        }

        internal static fsResult Fail(string message)
        {
            return new fsResult(message);
        }

        public bool Failed
        {
            get { return error != null; }
        }

        public fsResult AssertSuccess()
        {
            if (Failed)
            {
                throw new Exception(error);
            }
            return this;
        }
    }
}
