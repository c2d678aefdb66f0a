// Stand-in for the app's mobile API: the error reply the client reads.
using System;
using Newtonsoft.Json.Linq;

namespace ElreRio.Server
{
    /// <summary>
    /// A refused call: its status and the body sent back, {"ErrorCode", "Message"} unless given.
    /// </summary>
    public class ApiError : Exception
    {
        public int Status { get; }

        public JObject Body { get; }

        public ApiError(int status, string errorCode, string message, JObject body = null)
            : base(message)
        {
            Status = status;
            Body = body ?? new JObject { ["ErrorCode"] = errorCode, ["Message"] = message };
        }
    }
}
