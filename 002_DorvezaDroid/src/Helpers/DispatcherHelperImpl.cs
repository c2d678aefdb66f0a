/*
 * Android implementation of the core DispatcherHelper: construction initializes MVVM Light's
 * dispatcher helper, and UI-thread work runs through the current BaseActivity.
 */
using System;

using Android.App;

using Dorveza.Core.Helpers;

using Dorveza.Droid.Views;

using MvvmLightDispatcherHelper = GalaSoft.MvvmLight.Threading.DispatcherHelper;

namespace Dorveza.Droid.Helpers
{
    public class DispatcherHelperImpl : DispatcherHelper
    {
        public DispatcherHelperImpl()
        {
            MvvmLightDispatcherHelper.Initialize();
        }

        public override void RunOnUIThread(Action action)
        {
            // Depends on BaseActivity.Instance being set when this is called.
            BaseActivity.Instance.RunOnUiThread(action);
        }
    }
}
