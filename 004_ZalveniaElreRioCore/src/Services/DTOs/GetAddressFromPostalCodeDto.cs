/*
 * Reply wrapper for a postal code lookup; Data holds the address.
 */
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Services.DTOs
{
    public class GetAddressFromPostalCodeDto
    {
        public AddressInfo Data { get; set; }
    }
}
