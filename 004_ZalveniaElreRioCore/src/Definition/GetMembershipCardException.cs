/*
 * Exception carrying a map from field name to flag, stored by reference as passed; it sets no
 * message of its own, so the base Exception default message applies.
 */
using System;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition
{
	public class GetMembershipCardException : Exception
	{
		public Dictionary<string, bool> MissingFields { get; private set; }

		public GetMembershipCardException(Dictionary<string, bool> missingFields)
		{
			MissingFields = missingFields;
		}
	}
}
