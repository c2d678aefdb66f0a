/*
 * Shows a list of quotes under a header with a notification bell and a back button; a quote can be
 * swiped away to delete it or tapped to edit it. Quotes arrive through the list constructor or as
 * the navigation argument of LoadData, and both store them in the view model, whose list the
 * adapter shares. A swipe calls the view model's DeleteQuoteRequest with the quote id, and the
 * adapter removes the quote from that shared list. Each row holder builds a QuoteRequest from its
 * quote and navigates to the edit screen with it.
 */
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestListFragment : BaseFragmentWithDynamicHeader<CommonHeader, QuoteRequestListViewModel>
    {
        #region Properties
        protected override int LayoutResource => Resource.Layout.fragment_quoterequest_list;
        #endregion

        #region Variables
        private QuoteRequestListAdapter _adapter;
        #endregion

        #region Controllers
        private RecyclerView _quoteRequestRecyclerView;
        private RecyclerView QuoteRequestRecyclerView
        {
            get
            {
                return _quoteRequestRecyclerView
                    ?? (_quoteRequestRecyclerView = FindViewById<RecyclerView>(Resource.Id.fragment_quote_request_list_recyclerview));
            }
        }
        #endregion

        #region Constructor and Destructor
        public QuoteRequestListFragment()
        {

        }

        public QuoteRequestListFragment(List<Quote> quotes)
        {
            // Hides the tab bar and stores the quotes before any view exists; InitControls later
            // hands them to the adapter.
            TabBarHidden = true;
            ViewModel.Quotes = quotes;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Opened by its key, the screen gets its quotes as the navigation parameter.
        /// </summary>
        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            // Only a List<Quote> argument replaces the quotes; any other argument leaves them
            // unchanged. This step uses _adapter, so it expects OnCreatedView to have created it.
            if (arg is List<Quote> quotes)
            {
                ViewModel.Quotes = quotes;
                _adapter.Items = quotes;
                // Full refresh, because the whole list was replaced.
                _adapter.NotifyDataSetChanged();
            }
        }

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
            InitEvents();
        }

        private void InitControls()
        {
            InitHeader();
            var layoutManager = new LinearLayoutManager(Android.App.Application.Context, LinearLayoutManager.Vertical, false);
            QuoteRequestRecyclerView.SetLayoutManager(layoutManager);
            _adapter = new QuoteRequestListAdapter
            {
                Navigator = Navigator,

            };

            // Only the id goes to the view model; the adapter removes the row from the list
            // itself.
            _adapter.OnDeleteQuoteRequest = (obj) =>
            {
                ViewModel.DeleteQuoteRequest(obj.QuoteId);
            };
            // With no quotes yet, the adapter's Items stays null and it reports zero rows.
            if (ViewModel.Quotes != null)
            {
                _adapter.Items = ViewModel.Quotes;
            }

            QuoteRequestRecyclerView.SetAdapter(_adapter);


            // The callback drives the adapter through IItemTouchHelperAdapter, and attaching the
            // touch helper connects touch gestures on this list to that callback.
            var callback = new RecyclerViewItemTouchHelperCallback(_adapter);
            var touchHelper = new ItemTouchHelper(callback);
            touchHelper.AttachToRecyclerView(QuoteRequestRecyclerView);
        }

        /// <summary>
        /// Set up the header view.
        /// </summary>
        private void InitHeader()
        {
            HeaderView.IsAddNotificationBell = true;

            HeaderView.OnNotificationItemClicked = () =>
            {
                // The bell goes back to the notification list screen by its key.
                Navigator.GoBack((int)ScreenKey.NotificationList);
            };

            var itemBack = ZalveniaHeaderItem.CreateImageButton(Android.App.Application.Context, Resource.Drawable.history_back_new,
                       () =>
                       {
                           Navigator.GoBack();
                       });

            var arrayLeft = new List<ZalveniaHeaderItem>
            {
                itemBack
            };

            // Only left items are set; the back button calls GoBack with no key.
            HeaderView.SetLeftItems(arrayLeft);
        }

        /// <summary>
        /// Init all events
        /// </summary>
        private void InitEvents()
        {

        }
        #endregion

        #region Binding
        protected override void SetBindings()
        {
        }

        #endregion

        
    }

    /// <summary>
    /// Row for one quote: it shows the category and "name - code", and opens the quote-request edit
    /// screen when tapped.
    /// </summary>
    public class QuoteRequestItemViewHolder : BaseViewHolder<Quote>
    {
        private Android.Support.V7.Widget.AppCompatTextView _productNameTextView;
        private Android.Support.V7.Widget.AppCompatTextView _codeTextView;
        private Android.Support.V7.Widget.AppCompatTextView ProductNameTextView
        {
            get
            {
                return _productNameTextView
                    ?? (_productNameTextView = ItemView.FindViewById<Android.Support.V7.Widget.AppCompatTextView>(Resource.Id.cell_quote_request_item_product_name));
            }
        }

        private AppCompatTextView CodeTextView
        {
            get
            {
                return _codeTextView
                    ?? (_codeTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.cell_quote_request_item_product_code));
            }
        }

        public QuoteRequestItemViewHolder(View itemView) : base(itemView)
        {
            // The font is set once here because the holder is reused for many quotes.
            Android.Graphics.Typeface font = Helper.TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/Aller_Lt.ttf");
            ProductNameTextView.Typeface = font;
            CodeTextView.Typeface = font;
            itemView.Click += (sender, e) =>
            {
                // The handler reads _model and Navigator at click time, so a Navigator assigned
                // after construction, as the adapter does, is still used.
                var quoterequest = new Core.Models.QuoteRequest
                {
                    QuoteRequestId = _model.QuoteId,
                    ProductCategory = _model.ProductCategory,
                    ProductName = _model.ProductName

                };
                Navigator.NavigateTo((int)ScreenKey.QuoteRequestEdit, quoterequest);

            };
        }

        public override void UpdateData(Quote model)
        {
            base.UpdateData(model);
            if (model != null)
            {
                ProductNameTextView.Text = model.ProductCategory;
                // For example, ProductName "Home" and Code "Q12" give "Home - Q12".
                CodeTextView.Text = model.ProductName + " - " + model.Code;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the cached views and clears their fields before the base dispose, so a
            // getter called afterwards would look the view up again.
            if (_productNameTextView != null)
            {
                _productNameTextView.Dispose();
                _productNameTextView = null;
            }

            if (_codeTextView != null)
            {
                _codeTextView.Dispose();
                _codeTextView = null;
            }

            base.Dispose(disposing);
        }
    }
}
