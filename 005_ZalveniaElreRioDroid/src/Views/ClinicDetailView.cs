/*
 * Builds a vertical clinic panel in code, from top to bottom: close button, name, address, phone,
 * hours and check-in button. Setting Data fills the texts. The owner supplies the three callbacks
 * that the close button, phone text and check-in button call. Each handler reads the current Data
 * and callback only at tap time, so callbacks and data can be set in any order after construction.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Views
{
    /// <summary>
    /// One clinic's details over the list: name, address, phone (a tap calls it), opening hours
    /// and a check-in button; the close button hands back to the list.
    /// </summary>
    public class ClinicDetailView : LinearLayout
    {
        private AppCompatTextView _nameTextView;
        private AppCompatTextView _addressTextView;
        private AppCompatTextView _phoneTextView;
        private AppCompatTextView _workingTimeTextView;
        private AppCompatButton _checkInButton;
        /// <summary>
        /// Kept so the click handlers can read whichever clinic is shown at the moment of the tap.
        /// </summary>
        private ClinicInfo _data;

        public Action HidenClinicDetailHandler { get; set; }

        public Action<string> OnCheckIn { get; set; }

        public Action<string> OnPhoneNumberClicked { get; set; }

        public ClinicInfo Data
        {
            get => _data;
            set
            {
                _data = value;
                // A null value blanks all four texts rather than leaving the previous clinic's
                // details on screen.
                _nameTextView.Text = value?.ClinicName;
                _addressTextView.Text = value?.Address;
                _phoneTextView.Text = value?.PhoneNumber;
                // The weekday and weekend strings are joined with nothing between them, so any
                // spacing or line break has to be inside the strings themselves.
                _workingTimeTextView.Text = value == null ? null : value.WeekDayString + value.WeekEndString;
            }
        }

        /// <summary>
        /// Write-only; it colours the name text and the check-in button background together.
        /// </summary>
        public Color HighlightColor
        {
            set
            {
                _nameTextView.SetTextColor(value);
                _checkInButton.SetBackgroundColor(value);
            }
        }

        public ViewStates BtnCheckInViewState
        {
            get => _checkInButton.Visibility;
            set => _checkInButton.Visibility = value;
        }

        public ViewStates WorkingTimeVisibility
        {
            get => _workingTimeTextView.Visibility;
            set => _workingTimeTextView.Visibility = value;
        }

        public ClinicDetailView(Context context) : base(context)
        {
            Initialize(context);
        }

        public ClinicDetailView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        private void Initialize(Context context)
        {
            Orientation = Orientation.Vertical;
            var closeButton = new AppCompatButton(context) { Text = "X" };
            _nameTextView = new AppCompatTextView(context);
            _addressTextView = new AppCompatTextView(context);
            _phoneTextView = new AppCompatTextView(context);
            _workingTimeTextView = new AppCompatTextView(context);
            _checkInButton = new AppCompatButton(context) { Text = "Check in" };
            AddView(closeButton);
            AddView(_nameTextView);
            AddView(_addressTextView);
            AddView(_phoneTextView);
            AddView(_workingTimeTextView);
            AddView(_checkInButton);

            closeButton.Click += (sender, e) => HidenClinicDetailHandler?.Invoke();
            // Passes null when no clinic is set, since Data may still be null when the phone text
            // is tapped.
            _phoneTextView.Click += (sender, e) => OnPhoneNumberClicked?.Invoke(_data?.PhoneNumber);
            _checkInButton.Click += (sender, e) => OnCheckIn?.Invoke(_data?.Id);
        }
    }
}
