/*
 * Lists the user's documents as a flat RecyclerView driven by DocumentListViewModel. LoadData runs
 * the view model's document load, and pull-to-refresh fetches from the server. A binding on the
 * view model's Data copies NonGroupData into the adapter whenever Data changes, and stops the
 * refresh indicator. The header holds a back button and an add button that starts navigation to
 * the add-document screen. OnNavigateBack reloads the documents from local storage.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.Headers;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentFragment : BaseFragmentWithDynamicHeader<TitleCommonHeader, DocumentListViewModel>
    {
        private RecyclerView _documentsRecyclerView;
        private SwipeRefreshLayout _swipeRefreshLayout;
        private MyDocumentAdapter _adapter;
        private NonGroupMyDocumentAdapter _nonGroupAdapter;

        protected RecyclerView DocumentsRecyclerView => _documentsRecyclerView ?? (_documentsRecyclerView = FindViewById<RecyclerView>(Resource.Id.task_list));
        protected SwipeRefreshLayout SwipeRefreshLayout => _swipeRefreshLayout ?? (_swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeContainer));

        protected override int LayoutResource => Resource.Layout.document_list_view;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControl(inflater.Context);
            InitEvents(inflater.Context);
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            this.ViewModel.GetMyDocumentsCommand.Execute(null);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            // The Refresh handler is added here and removed in UnregisterEvents, so repeated
            // registration does not stack handlers.
            SwipeRefreshLayout.Refresh += OnRefresh;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            // The spinner is stopped immediately. New data arrives through the Data binding, which
            // also resets Refreshing.
            SwipeRefreshLayout.Refreshing = false;
            this.ViewModel.GetMyDocumentsFromServerCommand.Execute(null);
        }

        private void InitControl(Context context)
        {
            var linearLayout = new LinearLayoutManager(context);
            DocumentsRecyclerView.SetLayoutManager(linearLayout);

            // The flat adapter is the one attached to the list. The navigator is read from the
            // view model at this point and passed on to every row holder the adapter creates.
            _nonGroupAdapter = new NonGroupMyDocumentAdapter()
            {
                Navigator = this.ViewModel.Navigator
            };
            DocumentsRecyclerView.SetAdapter(_nonGroupAdapter);
            HeaderView.Title = AppResources.MyDocuments;
        }

        private void InitEvents(Context context)
        {
            // The refresh spinner cycles through the configured main colour twice and then the
            // accent colour.
            this.SwipeRefreshLayout.SetColorSchemeColors(App.Instance.Configs.MainColor1, App.Instance.Configs.MainColor1, ContextCompat.GetColor(context, Resource.Color.colorAccent));

            ZalveniaHeaderItem BackButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.TitleBarMainBlue, () =>
            {
                // The null-conditional call means the button does nothing if no navigator is set.
                Navigator?.GoBack();
            });
            HeaderView.SetLeftItems(new List<ZalveniaHeaderItem>() { BackButton });

            ZalveniaHeaderItem AddButton = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.mydoc_add, () =>
            {
                this.ViewModel.NavigateToAddDocument.Execute(null);
            });
            HeaderView.SetRightItems(new List<ZalveniaHeaderItem>() { AddButton });
        }

        protected override void SetBindings()
        {
            // When Data changes and is non-null, a fresh list copy of NonGroupData replaces the
            // adapter's documents and every row is redrawn. A null Data leaves the rows unchanged
            // but still stops the refresh indicator.
            this.SetBinding(() => this.ViewModel.Data).WhenSourceChanges( () =>
            {
                if (this.ViewModel.Data != null)
                {
                    _nonGroupAdapter.Documents = this.ViewModel.NonGroupData.ToList();
                    _nonGroupAdapter.NotifyDataSetChanged();
                }
                this.SwipeRefreshLayout.Refreshing = false;
            }).AttachTo(_bindings);
        }

        protected override void OnNavigateBack()
        {
            base.OnNavigateBack();
            // The view model reloads its documents from local storage after the base class has
            // handled the navigation.
            this.ViewModel.LoadDocumentsFromLocal();
        }
    }
}
