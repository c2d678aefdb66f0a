/*
 * Base activity: it exposes the latest instance through a static property, sends the hardware back
 * key to SystemBackHandler instead of the default behavior, and rebroadcasts runtime-permission
 * results as an event, so other code can react without subclassing the activity.
 */
using System;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Interfaces.Helpers;
using Dorveza.Core.Services;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Ioc;
using System;
using Microsoft.Practices.ServiceLocation;

namespace Dorveza.Droid.Views
{
    public class BaseActivity : AppCompatActivity
    {
        /// <summary>
        /// Static handle to the activity; only subclasses can set it, because the setter is
        /// protected and this class never assigns it.
        /// </summary>
        public static BaseActivity Instance { get; protected set; }

        public View RootView => Window.DecorView.FindViewById(Android.Resource.Id.Content);

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnBackPressed()
        {
            // The base implementation is not called, so the back key never finishes the activity
            // here; SystemBackHandler decides what back means.
            SystemBackHandler.Instance.GoBack();
        }

        #endregion

        #region Permissions

        public event EventHandler<PermissionEventArgs> OnPermissionsResult;

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            OnPermissionsResult?.Invoke(this, new PermissionEventArgs { RequestCode = requestCode, Permissions = permissions, GrantResults = grantResults });
        }

        #endregion
    }

    public class PermissionEventArgs : EventArgs
    {
        public int RequestCode { get; set; }
        public string[] Permissions { get; set; }
        public Permission[] GrantResults { get; set; }
    }
}
