using System;

namespace Zalvenia.ElreRio.Core.Services.Response
{
    /// <summary>
    /// Outcome of a clinic check-in; a check-in without Id is named by its SessionId.
    /// </summary>
    public class CheckInResponse
    {
        public bool IsSuccess { get; set; }

        public string Id { get; set; }

        public string SessionId { get; set; }

        public string BraririoId { get; set; }

        public string ClinicName { get; set; }

        public string ClinicAddress { get; set; }

        public DateTime? CheckInTime { get; set; }
    }
}
