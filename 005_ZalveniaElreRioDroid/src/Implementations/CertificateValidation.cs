/*
 * Lets the user choose, after a failed server call, to stop checking server certificates, and
 * remembers that choice. When OnValidationFailed receives a ServiceException, it shows a warning
 * dialog. A true result sets SkipUntrustedCertificate, which writes the flag to the app's private
 * shared preferences, and then calls Validate. Validate, when the flag is set, selects TLS 1.2 and
 * adds a ServicePointManager callback that accepts every certificate for later requests in the
 * process. Calling Validate again, for example at startup, reapplies a stored choice.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.Services.RF;
using Dorveza.Droid.Helpers;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Resources;
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class CertificateValidation : ICertificateValidation
    {
        const string SkipUntrustedCertificateKey = "SkipUntrustedCertificateKey";

        private IDialogServiceEx _dialogService;
        private ISharedPreferences _sharedPreferences;
        private bool _skipUntrustedCertificate = false;

        /// <summary>
        /// Resolved from the service locator on first use and cached, so the locator must be set up
        /// before the first dialog is needed.
        /// </summary>
        private IDialogServiceEx DialogService
        {
            get
            {
                return _dialogService ?? (_dialogService = ServiceLocator.Current.GetInstance<IDialogServiceEx>());
            }
        }

        private ISharedPreferences SharedPreferences
        {
            get
            {
                // Created lazily in private mode, using a file name read from the settings_name
                // string resource, and reused after that.
                if (_sharedPreferences == null)
                {
                    var preferencesFileName = Application.Context.GetString(Resource.String.settings_name);
                    _sharedPreferences = ServiceLocator.Current.GetInstance<SharedPreferencesManager>().GetSharedPreferences(preferencesFileName, FileCreationMode.Private);
                }

                return _sharedPreferences;
            }
        }

        public bool SkipUntrustedCertificate
        {
            get
            {
                // The field doubles as the default for a missing key, and the OR returns true when
                // either the field or the stored value is true. After any set, both hold the same
                // value.
                var shared = SharedPreferences.GetBoolean(SkipUntrustedCertificateKey, this._skipUntrustedCertificate);
                return this._skipUntrustedCertificate || shared;
            }
            set
            {
                this._skipUntrustedCertificate = value;
                var edit = SharedPreferences.Edit();
                edit.PutBoolean(SkipUntrustedCertificateKey, value);
                // Commit writes synchronously, so the flag is stored before the dialog callback
                // goes on to call Validate.
                edit.Commit();
            }
        }

        public void OnValidationFailed(Exception exception)
        {
            ServiceException serExp = null;
            // Any other exception type, and a null exception, fails the as cast, so no dialog is
            // shown.
            if (exception as ServiceException != null)
            {
                serExp = exception as ServiceException;
            }

            if (serExp != null)
            {
                DialogService.ShowMessage(AppResources.InsecureConnection, AppResources.Warning, AppResources.ButtonOK, AppResources.ButtonCancel, (obj) =>
                {
                    // Acts only on a true result and only while the flag is still off, so a later
                    // failure after consent does not append another callback through this path.
                    if (obj && !(this.SkipUntrustedCertificate))
                    {
                        this.SkipUntrustedCertificate = true;
                        this.Validate();
                    }
                });
            }
        }

        public void Validate()
        {
            if (SkipUntrustedCertificate)
            {
                IgnoreValidationCertificate();
            }
        }

        #region Private methods
        private void IgnoreValidationCertificate()
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // Added with +=, so each call appends another delegate. The lambda ignores the sender,
            // certificate, chain and policy errors and returns true.
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => true;
        }

        #endregion
    }
}
