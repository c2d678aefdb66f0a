/*
 * Loads the embedded dial-code JSON once, in DialInfoManager's static constructor, and keeps it in
 * DialInfo for lookups. PhoneNumberUtils reads that shared list to find the longest dial code at
 * the start of a '+' number and to look up a country by code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;

using Zalvenia.ElreRio.Core.Definition.Classes;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class DialInfoManager
	{
		public static IEnumerable<DialInfo> DialInfo { get; private set; }

		static DialInfoManager ()
		{
			// The resource name must match the assembly's embedded JSON file; if it is not found,
			// the stream is null and the type fails to initialise.
			var assembly = Assembly.Load(new AssemblyName("Zalvenia.ElreRio.Core"));
			var resource = "Zalvenia.ElreRio.Core.Raw.dial-codes.json";
			using (var stream = assembly.GetManifestResourceStream (resource))
			using (var sr = new StreamReader (stream))
				DialInfo = JsonConvert.DeserializeObject<List<DialInfo>> (sr.ReadToEnd ());
		}

		public static int IndexOf (string countryCode)
		{
			// Copies the sequence to a list on each call; returns -1 when no entry matches.
			return DialInfo.ToList ().FindIndex (obj => obj.CountryCode == countryCode);
		}

		public static int IndexByDialCode (string dialCode)
		{
			return DialInfo.ToList().FindIndex(obj => obj.DialCode == dialCode);
		}
	}

	public static class PhoneNumberUtils
	{
		public static string GetDialCode (string phoneNumber)
		{
			string code = "";

			// Numbers without a leading '+' return an empty string.
			if (!string.IsNullOrEmpty (phoneNumber) && phoneNumber [0] == '+') {

				string numericChars = "";

				for (int i = 0; i < phoneNumber.Length; i++) {

					char c = phoneNumber [i];

					// Non-digits are skipped but stay inside the returned substring. For example,
					// with a DialCode of "44", "+4 4..." returns "+4 4".
					if (Char.IsNumber (c)) {

						numericChars += c.ToString ();

						var find = DialInfoManager.DialInfo.FirstOrDefault (arg => arg.DialCode == numericChars);

						if (find != null) {

							// A later, longer match overwrites an earlier one, so the longest
							// matching prefix wins: "+1234..." returns "+12" if both "1" and "12"
							// are codes.
							code = phoneNumber.Substring (0, i + 1);

						}


						// telephone number country code can extend at most to 4 digits
						if (numericChars.Length == 4) {
							break;
						}

					} 


				}
			}

			return code;
		}

		public static DialInfo GetCountryName (string countryCode)
		{
			return DialInfoManager.DialInfo.FirstOrDefault (arg => arg.CountryCode == countryCode);
		}
	}
}
