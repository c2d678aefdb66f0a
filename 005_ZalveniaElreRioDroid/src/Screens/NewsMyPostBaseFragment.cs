/*
 * Builds the news post form that the add and edit screens share. OnCreatedView adds a back button
 * and marks both input fields as required. A click on the action button checks both fields and,
 * only when both pass, builds a NewsPost from their values and hands it to the abstract Submit
 * that each subclass supplies. The delete button is looked up here but gets no text, style or
 * handler in this class.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Zalvenia.ElreRio.Droid.Views.InputFields;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Shared form of a news post the user writes: a required title and a description. Subclasses
    /// decide what the action button does.
    /// </summary>
    public abstract class NewsMyPostBaseFragment<TViewModel> : BaseFragmentWithDynamicHeader<QADetailsHeader, TViewModel>
        where TViewModel : NewsMyPostBaseViewModel
    {
        private TextInputField _titleTextField;
        private TextInputField _descriptionTextField;
        private Button _actionButton;
        private Button _deleteButton;

        protected override int LayoutResource => Resource.Layout.fragment_news_my_post;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            // The back item calls Navigator.GoBack directly.
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>
            {
                ZalveniaHeaderItem.CreateImageButton(Application.Context, Resource.Drawable.ic_back, Navigator.GoBack)
            });
            TitleTextField.Title = "Title";
            TitleTextField.IsRequire = true;
            DescriptionTextField.Title = "Description";
            DescriptionTextField.IsRequire = true;
            DescriptionTextField.Lines = 5;
        }

        /// <summary>
        /// No bindings: the fields are filled from outside, as the edit screen does in its
        /// LoadData.
        /// </summary>
        protected override void SetBindings()
        {
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            ActionButton.Click += OnActionButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            ActionButton.Click -= OnActionButtonClick;
        }

        private void OnActionButtonClick(object sender, EventArgs e)
        {
            // Both fields are checked, so each shows its own error.
            if (TitleTextField.IsConditionSuccess & DescriptionTextField.IsConditionSuccess)
            {
                // Only Title and Description are set from the fields; the edit screen adds the id
                // in its own Submit.
                Submit(new NewsPost { Title = TitleTextField.Value, Description = DescriptionTextField.Value });
            }
        }

        protected abstract void Submit(NewsPost post);

        /// <summary>
        /// Each property caches its view after the first lookup by id.
        /// </summary>
        public TextInputField TitleTextField => _titleTextField ?? (_titleTextField = FindViewById<TextInputField>(Resource.Id.fragment_news_my_post_titleInput));
        public TextInputField DescriptionTextField => _descriptionTextField ?? (_descriptionTextField = FindViewById<TextInputField>(Resource.Id.fragment_news_my_post_descriptionInput));
        public Button ActionButton => _actionButton ?? (_actionButton = FindViewById<Button>(Resource.Id.fragment_news_my_post_actionButton));
        public Button DeleteButton => _deleteButton ?? (_deleteButton = FindViewById<Button>(Resource.Id.fragment_news_my_post_deleteButton));
    }
}
