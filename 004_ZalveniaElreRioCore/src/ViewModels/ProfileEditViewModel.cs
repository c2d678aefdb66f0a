/*
 * Drives the profile edit screen. LoadUserCommand takes the current user from UserManager and
 * stores it in CurentUser. When Nationalities is empty, it also fetches nationalities from the
 * server and then copies the locally stored list into that dictionary. UpdateProfile validates the
 * form model, sends its user to UserManager under the loaded user's id, and, for the Email or
 * PhoneNumber provider, records that field's value from AppData. After the success dialog, a
 * changed email or phone leads to a session-expired dialog and a log_out message. Otherwise the
 * edited fields are copied onto AppData's user and the screen goes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Definition;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels.Models.ProfileEdit;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	/// <summary>
	/// A ViewModel which manages EditProfile screen
	/// </summary>
	public class ProfileEditViewModel : BaseViewModel, IMaritalStatusObject, ICitizenTypeObject
	{
		#region Commands

		private RelayCommand _loadUserCommand;
		/// <summary>
		/// Command for when initializing.
		/// </summary>
		public RelayCommand LoadUserCommand => _loadUserCommand ?? (_loadUserCommand =	new RelayCommand(() => LoadUserLocalCommand.ExecuteAsync(userLocal =>
		{
			SetData(userLocal);
			// Nationalities is read here and filled in GetNationalityDictionary, so it must be
			// assigned before this command runs. The server fetch happens only while the
			// dictionary is empty, so a later load reuses the entries already there.
			if (Nationalities.Count <= 0)
				GetNationalityCommand.ExecuteAsync(this, obj =>
				{
					// The callback ignores the fetched list and fills the dictionary from
					// UserManager's local list instead.
					GetNationalityDictionary();
				});
		})));

		private RelayCommandEx<List<NationalityData>> _getNationalityCommand;
		/// <summary>
		/// Get the nationality list.
		/// </summary>
		private RelayCommandEx<List<NationalityData>> GetNationalityCommand => _getNationalityCommand 
			?? (_getNationalityCommand = new RelayCommandEx<List<NationalityData>>(() =>
            {
                return UserManager.GetNationalityListFromServer();
            }));
                    

        private RelayCommand<IProfileEditModel, UpdatedInformationResult> _updateProfileCommand;
        /// <summary>
        /// Updates the profile.
        /// </summary>
        private RelayCommand<IProfileEditModel, UpdatedInformationResult> UpdateProfileCommand => _updateProfileCommand ?? (_updateProfileCommand =
			new RelayCommand<IProfileEditModel, UpdatedInformationResult>(param =>
			{
				// Stamps the id of the user held in CurentUser onto the edited user, so
				// LoadUserCommand must have completed before an update, or this line fails on a
				// null CurentUser.
				param.User.UserId = CurentUser.UserId;
				UserManager.UpdateProfile(param.User);
				var result = new UpdatedInformationResult()
				{
					Provider = param.Provider,
					User = param.User
				};
				// Captures the stored email or phone so UpdateProfileCompleted can tell whether
				// the login identifier changed; for any other Provider, OldProviderCheckingValue
				// stays null.
				switch (param.Provider)
				{
					case "Email":
						result.OldProviderCheckingValue = AppData.Instance.User.Email;
						break;
					case "PhoneNumber":
						result.OldProviderCheckingValue = AppData.Instance.User.PhoneNumber;
						break;
				}
				return result;
			}));

		

		#endregion

		#region Fields

		private RelayCommandEx<User> _loadLocalProfileCommand;
		private User _currentUser;
		private IBrandingConfigs _configs;
		
		#endregion

		#region Properties

        #region Managers
        /// <summary>
		/// Gets the <see cref="UserManager"/> from <see cref="ServiceLocator"/>.
		/// </summary>
		private UserManager _userManager;
        /// <summary>
        /// Get the <see cref="UserManager"/>.
        /// </summary>
        public UserManager UserManager => _userManager ?? (_userManager = ServiceLocator.Current.GetInstance<UserManager>());

        #endregion

        /// <summary>
        /// Assigned through Set so that bindings on the screen receive a change notification when
        /// the loaded user is replaced.
        /// </summary>
        public User CurentUser
        {
            get => _currentUser;
            set => Set(() => CurentUser, ref _currentUser, value);
        }

        /// <summary>
        /// Get the gender data source.
        /// </summary>
        public List<string> GenderDataSource;

        /// <summary>
        /// Get the EmailNotification data source.
        /// </summary>
        public List<string> EmailNotificationDataSource;

        /// <summary>
        /// Get the OccupationType data source.
        /// </summary>
        public List<string> OccupationType;

        /// <summary>
        /// Get the EmploymentStatus data source.
        /// </summary>
        public List<string> EmploymentStatus;

        /// <summary>
        /// Get the Languages data source.
        /// </summary>
        public List<string> Languages;

        /// <summary>
        /// Get the EducationLevels data source.
        /// </summary>
        public List<string> EducationLevels;

        /// <summary>
		/// The LoadLocalProfileCommand.
		/// </summary>
		public RelayCommandEx<User> LoadUserLocalCommand => _loadLocalProfileCommand ?? (_loadLocalProfileCommand = new RelayCommandEx<User>(() =>
		{
			// The command's result is UserManager.CurrentUser, which LoadUserCommand passes to
			// SetData.
			return UserManager.CurrentUser;
		}));

        /// <summary>
        /// Get the <see cref="IBrandingConfigs"/> from the <see cref="ServiceLocator"/>.
        /// </summary>
        public IBrandingConfigs Configs => _configs ?? (_configs = ServiceLocator.Current.GetInstance<IBrandingConfigs>());

        /// <summary>
        /// Get the value to check if the key profile feature is enabled.
        /// </summary>
        public bool ShowKeyProfile => Configs.IsFeatureEnabled(FeatureConstant.EditKeyProfile);

		#endregion

		#region Implement IMaritalStatusObject and ICitizenTypeObject

		/// <summary>
		/// Keyed by nationality name; entries are added only by GetNationalityDictionary.
		/// </summary>
		public Dictionary<string, NationalityData> Nationalities { get; set; }
        public Dictionary<Definition.Enums.MaritalStatus, MaritalStatusInfo> MaritalStates { get; }
        public Dictionary<string, string> CitizenTypes { get; }
        
        #endregion

        #region Structs

        /// <summary>
        /// Carries the edited user, the provider name and that provider's earlier value from the
        /// update command to UpdateProfileCompleted.
        /// </summary>
        private struct UpdatedInformationResult
		{
			public string Provider { get; set; }
			public object OldProviderCheckingValue { get; set; }

			public User User { get; set; }
		}

		#endregion

		private void GetNationalityDictionary()
        {
            var nationalityList = UserManager.GetNationalityListFromLocal();
            // A null or empty local list adds nothing. Names that are null, empty or already keyed
            // are skipped, so for duplicate names the first entry wins and a repeat call adds
            // nothing new.
            if (nationalityList != null && nationalityList.Count > 0)
            {
                foreach (var nation in nationalityList)
                {
                    if (!string.IsNullOrEmpty(nation.Name) && !Nationalities.ContainsKey(nation.Name))
                    { 
                        Nationalities.Add(nation.Name, nation);
                    }
                }
            }
        }

        private void SetData(User user)
        {
            this.CurentUser = user;
        }

        public void UpdateProfile(IProfileEditModel model)
		{
			// When Validate returns false, no command runs and nothing is sent.
			if (model.Validate())
				UpdateProfileCommand.ExecuteAsync(model, this, result =>
				{
					UpdateProfileCompleted(result);
				});

        }

        private void UpdateProfileCompleted(UpdatedInformationResult result)
		{
			// The success dialog appears for every completed update; the provider check runs only
			// after OK is pressed.
			DialogService.ShowMessage(AppResources.ProfileUpdated, AppResources.LabelEditProfile, AppResources.ButtonOK,
				() =>
				{
					// Example: Provider "Email", old value "first", new value "second" differ, so
					// LogOut runs and the return skips the AppData copy and GoBack. Equal values
					// fall through to the normal path.
					switch (result.Provider)
					{
						case "Email":
							if (result.User.Email != (string) result.OldProviderCheckingValue)
							{
								// force user to logout if he has changed login email
								LogOut();
								return;
							}
							break;
						case "PhoneNumber":
							if (result.User.PhoneNumber != (string) result.OldProviderCheckingValue)
							{
								// force user to logout if he has changed login phone
								LogOut();
								return;
							}
							break;
					}
					var oldUser = AppData.Instance.User;
					AppData.Instance.User = oldUser;
					// Copies the edited fields onto the shared AppData user before leaving the
					// screen.
					this.UpdateUser(result.User);
					Navigator.GoBack();
				});
		}

		private void UpdateUser(User user)
		{
			// A null user changes nothing. Fields are copied one by one onto the existing AppData
			// user, so fields not listed here, such as UserId, keep their values; the object is
			// then stored back.
			if (user != null)
			{
				var curUser = AppData.Instance.User;
				curUser.FirstName = user.FirstName;
				curUser.LastName = user.LastName;
				curUser.Email = user.Email;
				curUser.PhoneNumber = user.PhoneNumber;
				curUser.DOB = user.DOB;
				curUser.NRIC = user.NRIC;
				curUser.Gender = user.Gender;
				curUser.Nationality = user.Nationality;
				curUser.Passport = user.Passport;
				curUser.Postcode = user.Postcode;
				curUser.MaritalStatus = user.MaritalStatus;
				curUser.OccupationType = user.OccupationType;
				curUser.Occupation = user.Occupation;
				curUser.EmploymentStatus = user.EmploymentStatus;
				curUser.Language = user.Language;
				curUser.EducationalLevel = user.EducationalLevel;
				AppData.Instance.User = curUser;
			}
		}

		/// <summary>
		/// Log out user.
		/// </summary>
		private void LogOut()
		{
			DialogService.ShowMessage(AppResources.SessionExpiredContent, AppResources.SessionExpiredTitle, AppResources.ButtonOK,
				() =>
				{
					// After the user dismisses the dialog, a null payload is sent under the token
					// "log_out" through the default messenger, and whoever registered for that
					// token performs the logout.
					Messenger.Default.Send<object>(
						null,
						"log_out");
				});
		}
    }
}
