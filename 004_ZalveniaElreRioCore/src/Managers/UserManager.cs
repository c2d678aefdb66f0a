using System.Collections.Generic;
using System.Linq;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.Managers
{
    /// <summary>
    /// The signed-in customer. CurrentUser is null when nobody is signed in. A user signed in with
    /// "keep me logged in" is also stored, so the next start finds them; any other sign-in lasts
    /// until the app ends.
    /// </summary>
    public class UserManager : BaseManager
    {
        #region Fields

        private User _currentUser;

        #endregion

        #region Properties

        /// <summary>
        /// Reads the stored user when none is held yet, or when the stored one was replaced
        /// (AppData.LoadNewUser, as after a token refresh).
        /// </summary>
        public User CurrentUser
        {
            get
            {
                if (_currentUser == null || AppData.Instance.LoadNewUser)
                {
                    AppData.Instance.LoadNewUser = false;
                    var stored = Repository.Get<User>();
                    if (stored != null)
                    {
                        _currentUser = stored;
                        SavedToLocal = true;
                    }
                }
                return _currentUser;
            }
        }

        /// <summary>
        /// Whether the current user is kept in the store across starts.
        /// </summary>
        public bool SavedToLocal { get; private set; }

        /// <summary>
        /// The tenant's API key, set at start once the tenant configs are loaded.
        /// </summary>
        public string TenantAPIToken { get; set; }

        #endregion

        #region Sign in and out

        /// <summary>
        /// Makes user the current user. Only a user kept locally stays in the store; a null user
        /// signs out.
        /// </summary>
        public void SetUser(User user, bool savedToLocal)
        {
            Repository.DeleteAll<User>();
            if (user != null && savedToLocal)
            {
                user.Id = 0;
                Repository.Save(user);
            }
            _currentUser = user;
            SavedToLocal = user != null && savedToLocal;
        }

        /// <summary>
        /// True when the server accepts the credentials; the user then becomes current. Wrong
        /// credentials throw the service's error.
        /// </summary>
        public bool Login(string username, string password, bool isKeepLogin)
        {
            return SignIn(ServiceManager.Login(username, password), isKeepLogin);
        }

        /// <summary>
        /// Signs in with the code SingPass returns; the user is kept locally.
        /// </summary>
        public User SingPassLogin(string code, string state)
        {
            var user = ServiceManager.SingPassLogin(code, state);
            SignIn(user, true);
            return user;
        }

        /// <summary>
        /// Binds a SingPass code to an existing account while signing in to it.
        /// </summary>
        public bool SingPassLogin(string username, string password, string code)
        {
            return SignIn(ServiceManager.SingPassLogin(username, password, code), true);
        }

        /// <summary>
        /// Forgets the token and the current user, stored or not.
        /// </summary>
        public void Logout()
        {
            ServiceManager.ClearToken();
            SetUser(null, false);
        }

        /// <summary>
        /// Deletes the account on the server, then signs out.
        /// </summary>
        public void DeleteAccount()
        {
            ServiceManager.DeleteAccount();
            Logout();
        }

        /// <summary>
        /// Removes everything stored for the previous customer, so a different one signing in sees
        /// none of it.
        /// </summary>
        public void ClearDatabase()
        {
            Repository.DeleteAll<User>();
            Repository.DeleteAll<Agent>();
            Repository.DeleteAll<Policy>();
            Repository.DeleteAll<Quote>();
            Repository.DeleteAll<Claim>();
            Repository.DeleteAll<Renewal>();
            Repository.DeleteAll<Vehicle>();
            Repository.DeleteAll<Property>();
            Repository.DeleteAll<Dependant>();
            Repository.DeleteAll<Document>();
            Repository.DeleteAll<ChatMessage>();
            Repository.DeleteAll<ConciergeAndAssistance>();
            Repository.DeleteAll<NewPromotion>();
            Repository.DeleteAll<Accompaniment>();
            _currentUser = null;
            SavedToLocal = false;
        }

        private bool SignIn(User user, bool savedToLocal)
        {
            if (user == null)
            {
                return false;
            }
            SetUser(user, savedToLocal);
            if (!string.IsNullOrEmpty(user.AccessToken))
            {
                AppData.Instance.ConfigImageService(user.AccessToken);
            }
            return true;
        }

        #endregion

        #region Registration

        public void RegisterUser(string username, string email, string password, string confirmPassword, string referralCode)
        {
            ServiceManager.Register(username, email, password, confirmPassword, referralCode);
        }

        /// <summary>
        /// Returns what the phone confirmation screen needs (the new user's id and when the code
        /// was sent).
        /// </summary>
        public PhoneNumberConfirmationInfo RegisterUserByPhone(string username, string phoneNumber, string password, string confirmPassword, string referralCode)
        {
            return ServiceManager.RegisterByPhone(username, phoneNumber, password, confirmPassword, referralCode);
        }

        public string ResendConfirmationCode(string userId)
        {
            return ServiceManager.ResendConfirmationCode(userId);
        }

        public void ConfirmUserRegistrationSuccess(string userId)
        {
            ServiceManager.ConfirmUserRegistrationSuccess(userId);
        }

        public string ForgotPassword(string email)
        {
            return ServiceManager.ForgotPassword(email);
        }

        #endregion

        #region Profile

        /// <summary>
        /// Reads the profile from the server and makes it current, keeping the tokens of the
        /// signed-in user, which the profile does not carry.
        /// </summary>
        public User SyncUserProfile()
        {
            var profile = ServiceManager.GetMyProfile();
            var current = CurrentUser;
            if (profile != null && current != null)
            {
                profile.AccessToken = profile.AccessToken ?? current.AccessToken;
                profile.RefreshToken = profile.RefreshToken ?? current.RefreshToken;
                profile.TokenType = profile.TokenType ?? current.TokenType;
                SetUser(profile, SavedToLocal);
            }
            return CurrentUser;
        }

        public string UpdateProfile(User user)
        {
            return ServiceManager.UpdateProfile(user);
        }

        public void ChangeAvatar(byte[] data)
        {
            ServiceManager.ChangeAvatar(data);
        }

        public void ChangePassword(string oldPassword, string newPassword)
        {
            ServiceManager.ChangePassword(oldPassword, newPassword);
        }

        #endregion

        #region Nationalities

        public List<NationalityData> GetNationalityListFromServer()
        {
            return ReplaceLocal(ServiceManager.GetNationalityList() ?? new List<NationalityData>());
        }

        public List<NationalityData> GetNationalityListFromLocal()
        {
            return GetLocal<NationalityData>();
        }

        #endregion
    }
}
