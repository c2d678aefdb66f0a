/*
 * Turns the shared news post form into an add screen: it sets the header title and the publish
 * button, and Submit hands each validated post to the view model's publish command.
 */
using Android.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class NewsMyPostAddFragment : NewsMyPostBaseFragment<NewsMyPostAddViewModel>
    {
        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            HeaderView.Title = AppResources.AddNewPost;
            ActionButton.Text = AppResources.PublishNewsPost;
            ActionButton.WithSubmitStyle();
        }

        protected override void Submit(NewsPost post)
        {
            ViewModel.PublishPostCommand.Execute(post);
        }
    }
}
