/*
 * Holds the state shared by the dependant add and edit screens: the Dependant being worked on,
 * lazily resolved managers, relationship choices and a name-keyed nationality lookup. The
 * constructor fills both lookups. Nationalities come from local storage first and, if none are
 * stored, from an asynchronous server fetch. Until that callback replaces it, Nationalities stays
 * an empty dictionary.
 */
using System.Collections.Generic;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Views;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class DependantBaseViewModel : BaseViewModel, IRelationshipObject
	{
		private DependantManager _dependantManager;
		public Dependant Dependant { get; set; }
		/// <summary>
		/// Resolved through the service locator on first access and then cached, as UserManager is
		/// below.
		/// </summary>
		public DependantManager DependantManager => _dependantManager ?? (_dependantManager = ServiceLocator.Current.GetInstance<DependantManager>());
		private UserManager _userManager;
		public UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

		public Dictionary<string, NationalityData> Nationalities { get; set; } = new Dictionary<string, NationalityData>();
		public Dictionary<Relationship, RelationshipInfo> Relationships { get; } = new Dictionary<Relationship, RelationshipInfo>();
		/// <summary>
		/// The pattern has no ^ or $ anchors.
		/// </summary>
		public readonly string EmailValidationPattern = "[\\w\\d.+]+@[\\w\\d]+(?:\\.[a-z]{2,4}){1,2}";
		public DependantBaseViewModel()
		{
			this.LoadRelationships();
			GetNationalityDictionary();
		}

		private void GetNationalityDictionary()
		{
			var nationalityLst = UserManager.GetNationalityListFromLocal();
			// A null or empty local list falls through to the server request. The dictionary is
			// then assigned only when the response arrives.
			if (nationalityLst != null && nationalityLst.Count > 0)
			{
				Nationalities = ToNationalityDictionary(nationalityLst);
			}
			else
			{
				GetNationalityCommand.ExecuteAsync(this, (nationalities) =>
				{
					Nationalities = ToNationalityDictionary(nationalities);
				});
			}
		}

		/// <summary>
		/// A null or empty list yields an empty dictionary. Items with a null or empty Name are
		/// skipped, and for duplicate names the first item wins. For example, [A, "", A2 named A]
		/// gives {A: A}.
		/// </summary>
		private Dictionary<string, NationalityData> ToNationalityDictionary(List<NationalityData> lst)
		{
			var result = new Dictionary<string, NationalityData>();
			if (lst != null && lst.Count > 0)
			{
				foreach (var item in lst)
				{
					if (!string.IsNullOrEmpty(item.Name) && !result.ContainsKey(item.Name))
					{
						result.Add(item.Name, item);
					}
				}
			}
			return result;
		}

		private RelayCommandEx<List<NationalityData>> _getNationalityCommand;

		private RelayCommandEx<List<NationalityData>> GetNationalityCommand => _getNationalityCommand
		   ?? (_getNationalityCommand = new RelayCommandEx<List<NationalityData>>(() => UserManager.GetNationalityListFromServer()));


		public User GetCurrentUser() => UserManager.CurrentUser;
	}
}
