/*
 * A view holder for one property card. UpdateDate stores the bound Property on the item view model
 * and shows its first address line and type. The click handler is set once in the constructor and
 * runs the edit command for whichever property was bound most recently, since the holder is reused
 * across rows.
 */
using Android.Content;
using Android.Graphics;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.ViewModels;
using System;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfilePropertyViewHolder : BaseViewHolder<Property, MyPropertyItemViewModel>
    {
        #region Initial properties
        private AppCompatTextView _propertyAddressTextView;
        /// <summary>
        /// Label lookups happen on first use and are then cached.
        /// </summary>
        private AppCompatTextView PropertyAddressTextView => _propertyAddressTextView ?? (_propertyAddressTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.property_address_textView));

        private AppCompatTextView _propertyTypeTextView;
        private AppCompatTextView PropertyTypeTextView => _propertyTypeTextView ?? (_propertyTypeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.property_type_textView));
        #endregion

        public ProfilePropertyViewHolder(View view) : base(view)
        {
            // Wired once per holder. The null-conditional call ignores taps when no view model is
            // present.
            view.Click += (object sender, EventArgs e) =>
            {
                ViewModel?.NavigateToPropertyEditCommand.Execute(null);
            };
        }

        public void UpdateDate(Property property)
        {
            // Assigned before the null check, so a null property clears the view model's Property
            // while the labels keep their old text.
            ViewModel.Property = property;
            if (property != null)
            {
                PropertyAddressTextView.Text = property.Address1;
                PropertyTypeTextView.Text = property.Type;
            }

        }
    }
}
