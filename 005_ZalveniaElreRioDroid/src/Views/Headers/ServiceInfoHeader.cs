/*
 * Shows a service's name and company name under a back button, plus messages and call buttons.
 * Their clicks become the header's own events, each raised with this as sender and null args. No
 * fonts or texts are applied here, so labels and buttons keep whatever the _service_info_header
 * layout defines until ServiceName and CompanyName are set.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    public class ServiceInfoHeader : HomeHeader
    {
        #region Fields

        AppCompatTextView _tvServiceName;
        AppCompatTextView _tvCompanyName;
        AppCompatButton _btnCall;
        AppCompatButton _btnMessages;

        public event EventHandler OnBackButtonClicked;
        public event EventHandler OnMessagesButtonClicked;
        public event EventHandler OnCallButtonClicked;

        #endregion

        #region Properties

        /// <summary>
        /// Writes directly to the label found in Initialize. CompanyName below does the same for
        /// its label.
        /// </summary>
        public string ServiceName
        {
            get => _tvServiceName.Text;
            set => _tvServiceName.Text = value;
        }

        public string CompanyName
        {
            get => _tvCompanyName.Text;
            set => _tvCompanyName.Text = value;
        }

        public override int ContentResourceId => Resource.Layout._service_info_header;

        #endregion

        #region Constructor

        /// <summary>
        /// Passes the constructor's context on to Initialize, which uses it to create the back
        /// button.
        /// </summary>
        public ServiceInfoHeader(Context context) : base(context) => Initialize(context);

        #endregion

        #region Private Methods

        void Initialize(Context context)
        {
            var btnBack = ZalveniaHeaderItem.CreateImageButton(context, Resource.Drawable.ic_back_24,
                () => OnBackButtonClicked?.Invoke(this, null));

            var leftConfiguration = new List<ZalveniaHeaderItem> { btnBack };
            SetLeftItems(leftConfiguration);

            _tvServiceName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvServiceName);
            _tvCompanyName = ContentView.FindViewById<AppCompatTextView>(Resource.Id.tvCompanyName);

            // The ids bttnMessages and bv_call are also used by the agent profile header. Here
            // each is looked up inside this header's own ContentView.
            _btnMessages = ContentView.FindViewById<AppCompatButton>(Resource.Id.bttnMessages);
            _btnCall = ContentView.FindViewById<AppCompatButton>(Resource.Id.bv_call);

            _btnMessages.Click += (sender, e) => OnMessagesButtonClicked?.Invoke(this, null);
            _btnCall.Click += (sender, e) => OnCallButtonClicked?.Invoke(this, null);
        }

        #endregion
    }
}
