/*
 * Turns the shared dependant form into an edit screen. LoadData fills the form from the Dependant
 * passed in as the navigation argument. A tick button in the header validates the form and saves
 * the changes through the view model. The action button is styled for deletion and removes the
 * dependant.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using System.Collections.Generic;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;
    using Zalvenia.ElreRio.Droid.Views.InputFields;
    using Zalvenia.ElreRio.Core.ViewModels;
    using Zalvenia.ElreRio.Droid.Helper;
    using Zalvenia.ElreRio.Droid.Views.Headers;
    using Zalvenia.ElreRio.Core.Resources;
    using Android.Widget;
    using Android.Runtime;
    using Android.OS;
    using Android.Views;
    using System;
    using Zalvenia.ElreRio.Core.Models;
    using Android.App;

    public class DependantDetailsEditFragment : DependantDetailsBaseFragment<DependantEditViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            AddDoneButton();
            HeaderView.Title = AppResources.DependantDetailsHeader;
            ActionButton.WithDeleteStyle();
            ActionButton.Text = AppResources.ButtonRemoveDependant;
        }

        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            // Deletion runs at once, with no validation and no confirmation step on this screen.
            ViewModel.DeleteDependant();
        }
        protected void AddDoneButton()
        {
            var headerViewModel = HeaderView;

            var doneButtonImage = Resource.Drawable.ic_tick_header;

            var rightButtons = new List<ZalveniaHeaderItem>();
            var doneButton = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, doneButtonImage, SubmitDependant);
            rightButtons.Add(doneButton);
            headerViewModel.SetRightItems(rightButtons);
        }

        protected virtual void SubmitDependant()
        {
            // GetDependantInfo does not set DependantId, so the id is copied from the loaded
            // dependant before ViewModel.Dependant is replaced. Reversing these steps would lose
            // the id.
            if (ValidateFields())
            {
                var dependant = GetDependantInfo();
                dependant.DependantId = ViewModel.Dependant.DependantId;
                ViewModel.Dependant = dependant;
                ViewModel.UpdateDependant();
            }
        }
        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                // An argument that is not a Dependant becomes null through the as cast, and
                // SetData then leaves the form untouched.
                ViewModel.Dependant = arg as Dependant;
                SetData(ViewModel.Dependant);
            }
            // The base is called after the form is filled.
            base.LoadData(arg);
        }
    }
}
