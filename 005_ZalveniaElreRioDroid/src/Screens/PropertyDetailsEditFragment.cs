/*
 * Uses the shared property form to show and change an existing property. LoadData fills the form
 * from the passed Property, a done button in the header sends an update, the action button
 * deletes, and a visible check-documents button opens the documents screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.Headers;
using System.Collections.Generic;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Helpers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class PropertyDetailsEditFragment : PropertyDetailsBaseFragment<PropertyEditViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);

            this.AddDoneButton();
            HeaderView.Title = AppResources.PropertyDetailsHeader;
            ActionButton.WithDeleteStyle();
            ActionButton.Text = AppResources.ButtonRemoveProperty;
            CheckDocButton.WithCheckStyle();
            CheckDocButton.Visibility = ViewStates.Visible;
        }

        protected void AddDoneButton()
        {
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.ic_done, this.EditPropertySubmit)
            });
        }

        protected virtual void EditPropertySubmit()
        {
            if (this.ValidateFields())
            {
                var property = this.GetPropertyInfo();
                property.PropertyId = ViewModel.Property.PropertyId;
                ViewModel.Property = property;
                ViewModel.UpdateProperty();

            }
        }

        /// <summary>
        /// Deleting skips ValidateFields, unlike the update path.
        /// </summary>
        protected override void OnActionButtonClick(object sender, EventArgs e)
        {
            ViewModel.DeleteProperty();
        }

        /// <summary>
        /// The form is filled before base.LoadData runs; a null argument leaves both the form and
        /// ViewModel.Property unchanged.
        /// </summary>
        protected override void LoadData(object arg)
        {
            if (arg != null)
            {
                ViewModel.Property = arg as Property;
                SetData(ViewModel.Property);
            }

            base.LoadData(arg);
        }

        /// <summary>
        /// The check-documents handler is added and removed alongside the base handlers, so each
        /// register and unregister pair stays balanced.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            this.CheckDocButton.Click += CheckDocButton_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            this.CheckDocButton.Click -= CheckDocButton_Click;
        }

        private void CheckDocButton_Click(object sender, EventArgs e)
        {
            this.ViewModel.NavigateToMyDocumentsScreen();
        }
    }
}
