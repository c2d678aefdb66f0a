namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Clinic location.
    /// </summary>
    public class ClinicLocation
    {
        /// <summary>
        /// Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Holds only the id and coordinates of a clinic for map placement.
        /// </summary>
        public float Latitude { get; set; }

        public float Longitude { get; set; }
    }
}
