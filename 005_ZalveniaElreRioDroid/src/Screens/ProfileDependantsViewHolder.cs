/*
 * A view holder for one dependant card in the list. Each time a row is bound, UpdateView points
 * the item view model at that dependant and fills the name and relationship labels. The click
 * handler is wired once in the constructor, so tapping a row runs the edit command of whichever
 * dependant was bound last. Holders are reused across positions, which is why the Dependant is
 * replaced on every bind.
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
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using System;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class ProfileDependantsViewHolder : BaseViewHolder<Dependant, MyDependantItemViewModel>
    {
        #region Initial properties
        private AppCompatTextView _dependantNameTextView;
        /// <summary>
        /// Label lookups are deferred to first use and then cached.
        /// </summary>
        public AppCompatTextView DependantNameTextView => _dependantNameTextView ?? (_dependantNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.dependant_name_textView));

        private AppCompatTextView _dependantRelationshipTextView;
        public AppCompatTextView DependantRelationshipTextView => _dependantRelationshipTextView ?? (_dependantRelationshipTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.relationship_type_textView));
        #endregion

        public ProfileDependantsViewHolder(View view) : base(view)
        {
            // Registered once per holder, not per bind. The null-conditional call skips the tap if
            // no view model is present.
            view.Click += (object sender, EventArgs e) =>
            {
                ViewModel?.NavigateToDependantEditCommand.Execute(null);
            };
        }


        public void UpdateView(Dependant dependant)
        {
            // The dependant is assigned even when it is null; in that case the labels keep
            // whatever they showed for the previous item.
            ViewModel.Dependant = dependant;
            if (dependant != null)
            {
                DependantNameTextView.Text = dependant.FullName;
                DependantRelationshipTextView.Text = dependant.RelationshipText;
            }
        }
    }
}
