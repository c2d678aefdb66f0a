using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PropertyDetailsCreateFragment : PropertyDetailsBaseFragment<PropertyAddViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            HeaderView.Title = AppResources.PropertyAddHeader;
            ActionButton.Text = AppResources.ButtonSubmitProperty;
            ActionButton.WithSubmitStyle();

            ViewModel.ClearData();
        }

        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            // When validation fails, nothing is assigned or sent.
            if (this.ValidateFields())
            {
                Property property = this.GetPropertyInfo();
                ViewModel.Property = property;
                ViewModel.AddProperty();
            }
        }
    }
}
