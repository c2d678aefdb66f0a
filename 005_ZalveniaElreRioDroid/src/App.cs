using System;
using Android.App;
using Android.Runtime;
using Dorveza.Core.Definition;
using GalaSoft.MvvmLight.Ioc;

namespace Zalvenia.ElreRio.Droid
{
    /// <summary>
    /// The app's process-wide object; the screens read the tenant's branding through it.
    /// </summary>
    [Application]
    public class App : Application
    {
        public static App Instance { get; private set; }

        /// <summary>
        /// The branding registered at start-up by MainActivity.
        /// </summary>
        public IBrandingConfigs Configs => SimpleIoc.Default.GetInstance<IBrandingConfigs>();

        public App()
        {
        }

        public App(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            Instance = this;
        }
    }
}
