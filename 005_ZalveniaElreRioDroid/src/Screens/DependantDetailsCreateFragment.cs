/*
 * Turns the shared dependant form into an "add dependant" screen: it sets the header title and a
 * submit-styled action button. A click on that button validates the form, builds a Dependant from
 * the fields, stores it on the view model and asks the view model to add it. Nothing is sent when
 * validation fails.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Helper;
    using Zalvenia.ElreRio.Droid.Views.Headers;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Android.Runtime;
    using Zalvenia.ElreRio.Droid.Views.InputFields;
    using Android.OS;
    using Android.Views;
    using System;
    using Zalvenia.ElreRio.Core.Models;
    using Android.App;

    public class DependantDetailsCreateFragment : DependantDetailsBaseFragment<DependantAddViewModel>
    {
      
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // The base call must come first, because it sets up the fields and header that are
            // then retitled here.
            base.OnCreatedView(inflater);
            HeaderView.Title = AppResources.DependantAddHeader;
            ActionButton.Text = AppResources.ButtonSubmitDependant;
            ActionButton.WithSubmitStyle();
        }

        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            if (ValidateFields())
            {
                var dependant = GetDependantInfo();
                ViewModel.Dependant = dependant;
                ViewModel.AddDependant();
            }
        }
    }
}
