/*
 * Displays news in a web view and requests the notification count from the server when the view is
 * created. InitWebViewClient supplies a NewsWebviewClient wired to the page start, page finish and
 * error handlers that this class inherits.
 */
using Android.OS;
using Android.Webkit;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.ViewModels;
using Android.Content;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Core.Models;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Ioc;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using Firebase;

namespace Zalvenia.ElreRio.Droid.Screens
{
    internal class NewsFragment : WebViewFragment<NewsViewModel>
    {
        protected override void SetBindings()
        {

        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            base.OnCreatedView(inflater);
            // UpdateAppBadge is passed as the callback that receives the notification count.
            ViewModel.GetNotificationsFromServer(UpdateAppBadge);
        }

        private void UpdateAppBadge(int count)
        {
        }

        protected override T InitWebViewClient<T>()
        {
            // The client is created fresh on each call, with the inherited page-start, page-finish
            // and error handlers attached.
            var client = new NewsWebviewClient();
            client.OnWebPageStarted += Client_OnWebPageStarted;
            client.OnWebPageFinished += Client_OnWebPageFinished;
            client.OnWedReceivedError += Client_OnWedReceivedError;
            // The as cast yields null when T is not a type NewsWebviewClient can be converted to.
            return client as T;
        }
    }
}
