/*
 * Plain data holders. DialInfo maps the JSON keys "code", "emoji", "unicode", "name" and
 * "dialCode" onto its properties, which lets DialInfoManager deserialize its embedded dial-code
 * list into these objects.
 */
using Newtonsoft.Json;

namespace Zalvenia.ElreRio.Core.Definition.Classes
{
	public class Contact
	{
		public string Name { get; set; }
		public string PhoneNumber { get; set; }

	}

    public class WhatsAppDataModel
    {
        public string PhoneNumber { get; set; }
        public string Message { get; set; }
    }

	public class DialInfo
	{
		[JsonProperty ("code")]
		public string CountryCode { get; set; }
		
		[JsonProperty ("emoji")]
		public string FlagEmoji { get; set; }

		[JsonProperty ("unicode")]
		public string FlagUnicode { get; set; }

		[JsonProperty ("name")]
		public string CountryName { get; set; }

		[JsonProperty ("dialCode")]
		public string DialCode { get; set; }
	}

	public class PhoneNumberConfirmationInfo
	{
		public string UserId { get; set; }
		public string Code { get; set; }
	}
}
