namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// The address found for a postal code.
    /// </summary>
    public class AddressInfo
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string BuildingName { get; set; }
    }
}
