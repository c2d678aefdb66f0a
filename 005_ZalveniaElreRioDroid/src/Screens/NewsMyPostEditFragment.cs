/*
 * Turns the shared form into an edit screen. LoadData copies the passed post's id into the view
 * model and its title and description into the fields before the base load. Submit stamps that id
 * onto the post built by the base. The delete button, made visible here, sends the same id to the
 * delete command.
 */
using System;
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Opened with the post to change; saves it under its id or deletes it.
    /// </summary>
    public class NewsMyPostEditFragment : NewsMyPostBaseFragment<NewsMyPostEditViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Title = AppResources.EditNewsPost;
            ActionButton.Text = AppResources.Save;
            ActionButton.WithSubmitStyle();
            DeleteButton.Text = AppResources.DeleteNewsPost;
            DeleteButton.WithDeleteStyle();
            DeleteButton.Visibility = ViewStates.Visible;
        }

        protected override void LoadData(object arg)
        {
            // Any argument that is not a NewPromotion is skipped, leaving ViewModel.NewsPostId and
            // the fields untouched.
            if (arg is NewPromotion news)
            {
                ViewModel.NewsPostId = news.NewPromotionId;
                TitleTextField.Value = news.Title;
                DescriptionTextField.Value = news.Description;
            }

            base.LoadData(arg);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            DeleteButton.Click += OnDeleteButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            DeleteButton.Click -= OnDeleteButtonClick;
        }

        private void OnDeleteButtonClick(object sender, EventArgs e)
        {
            ViewModel.DeletePostCommand.Execute(ViewModel.NewsPostId);
        }

        protected override void Submit(NewsPost post)
        {
            // The base builds the post from the fields only, so the id is copied in here before
            // the edit command runs.
            post.NewsPostId = ViewModel.NewsPostId;
            ViewModel.EditPostCommand.Execute(post);
        }
    }
}
