/*
 * Sends one property's details as a raw body. UpdateProperty copies them from a Property model,
 * and several names differ: Id goes out as HouseId, Type as PropertyType, and the model's Status
 * and Financing fill OwnerStatus and FinancingStatus.
 */
using Dorveza.Core.Services.RF;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.Request
{
    public class UpdatePropertyRequest : BaseRequest
    {
        [JsonProperty("HouseId")]
        public string Id { get; set; }
        [JsonProperty("PropertyType")]
        public string Type { get; set; }
        [JsonProperty("Size")]
        public double Size { get; set; } 
        [JsonProperty("NumberOfRooms")]
        public string NumberOfRooms { get; set; }
        [JsonProperty("BuildingName")]
        public string BuildingName { get; set; }
        [JsonProperty("AddressLine1")]
        public string Address1 { get; set; }
        [JsonProperty("AddressLine2")]
        public string Address2 { get; set; }
        [JsonProperty("Postcode")]
        public string PostCode { get; set; }
        [JsonProperty("Country")]
        public string Country { get; set; }
        [JsonProperty("OwnerStatus")]
        public OwnerStatus OwnerStatus { get; set; }
        [JsonProperty("MyCurrentAddress")]
        public bool MyCurrentAddress { get; set; }
        [JsonProperty("FinancingStatus")]
        public string FinancingStatus { get; set; }
        /// <summary>
        /// ValueRange goes out under the name Value and stays nullable, so a missing value is kept
        /// as null.
        /// </summary>
        [JsonProperty("Value")]
        public decimal? ValueRange { get; set; }
        
        public override RequestBodyType BodyType => RequestBodyType.Raw;

        public void UpdateProperty(Property property) {
            Id = property.PropertyId;
            Type = property.Type;
            // Size here is a plain double, so GetValueOrDefault turns a null model size into 0.
            Size = property.Size.GetValueOrDefault();
            NumberOfRooms = property.NumberOfRooms;
            BuildingName = property.BuildingName;
            Address1 = property.Address1;
            Address2 = property.Address2;
            PostCode = property.PostCode;
            Country = property.Country;
            OwnerStatus = property.Status;
            MyCurrentAddress = property.MyCurrentAddress;
            FinancingStatus = property.Financing;
            ValueRange = property.ValueRange;

        }

    }
}
