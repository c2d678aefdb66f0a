using Zalvenia.ElreRio.Core.Definition.Classes;
using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define Interface for Contact Selector
	/// </summary>
	public interface IContactSelector
	{
		/// <summary>
		/// Selection is reported through the callback rather than a return value.
		/// </summary>
		void SelectContact(Action<Contact> onContactSelected);
	}
}
