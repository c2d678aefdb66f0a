using System;
using Android.Support.V7.Widget;
using Android.Views;
using GalaSoft.MvvmLight.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.HeaderViews;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// One booking, opened with its id: what, when, where and with whom, and buttons to accept or
    /// decline it or to remove it.
    /// </summary>
    public class MyBookingDetailsFragment : BaseFragmentWithDynamicHeader<CommonHeader, MyBookingDetailsViewModel>
    {
        private DetailItemView _titleDetailItemView;
        private DetailItemView _typeDetailItemView;
        private DetailItemView _timeDetailItemView;
        private DetailItemView _organizerDetailItemView;
        private DetailItemView _descriptionDetailItemView;
        private DetailItemView _statusDetailItemView;
        private AppCompatButton _acceptButton;
        private AppCompatButton _declineButton;
        private AppCompatButton _removeButton;

        protected override int LayoutResource => Resource.Layout.fragment_my_booking_details;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            HeaderView.AddBackButton(Navigator);
            TitleDetailItemView.Title = "Title";
            TypeDetailItemView.Title = "Type";
            TimeDetailItemView.Title = "When and where";
            OrganizerDetailItemView.Title = "Organizer";
            DescriptionDetailItemView.Title = AppResources.Description;
            StatusDetailItemView.Title = "Status";
            AcceptButton.Text = AppResources.Accept;
            AcceptButton.WithSubmitStyle();
            DeclineButton.Text = "Decline";
            RemoveButton.Text = AppResources.Remove;
            RemoveButton.WithDeleteStyle();
        }

        protected override void LoadData(object arg)
        {
            base.LoadData(arg);
            ViewModel.LoadBooking(arg as string);
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.Booking).WhenSourceChanges(() =>
            {
                var booking = ViewModel.Booking;
                if (booking == null)
                {
                    return;
                }

                TitleDetailItemView.SetItem(booking.Title);
                TypeDetailItemView.SetItem(booking.EventType);
                TimeDetailItemView.SetItem(booking.TimeDateLocation);
                OrganizerDetailItemView.SetItem(booking.Organizer);
                DescriptionDetailItemView.SetItem(booking.Description);
                StatusDetailItemView.SetItem(booking.Status.ToString());
                // A booking that is answered can no longer be accepted or declined.
                var isPending = booking.Status == BookingStatus.Pending;
                AcceptButton.Visibility = isPending ? ViewStates.Visible : ViewStates.Gone;
                DeclineButton.Visibility = isPending ? ViewStates.Visible : ViewStates.Gone;
            }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            AcceptButton.Click += OnAcceptButtonClick;
            DeclineButton.Click += OnDeclineButtonClick;
            RemoveButton.Click += OnRemoveButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            AcceptButton.Click -= OnAcceptButtonClick;
            DeclineButton.Click -= OnDeclineButtonClick;
            RemoveButton.Click -= OnRemoveButtonClick;
        }

        private void OnAcceptButtonClick(object sender, EventArgs e) => ViewModel.UpdateStatus(BookingStatus.Accept);

        private void OnDeclineButtonClick(object sender, EventArgs e) => ViewModel.UpdateStatus(BookingStatus.Decline);

        private void OnRemoveButtonClick(object sender, EventArgs e) => ViewModel.DeleteBooking();

        protected DetailItemView TitleDetailItemView => _titleDetailItemView ?? (_titleDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_title));
        protected DetailItemView TypeDetailItemView => _typeDetailItemView ?? (_typeDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_type));
        protected DetailItemView TimeDetailItemView => _timeDetailItemView ?? (_timeDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_time));
        protected DetailItemView OrganizerDetailItemView => _organizerDetailItemView ?? (_organizerDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_organizer));
        protected DetailItemView DescriptionDetailItemView => _descriptionDetailItemView ?? (_descriptionDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_description));
        protected DetailItemView StatusDetailItemView => _statusDetailItemView ?? (_statusDetailItemView = FindViewById<DetailItemView>(Resource.Id.booking_details_status));
        protected AppCompatButton AcceptButton => _acceptButton ?? (_acceptButton = FindViewById<AppCompatButton>(Resource.Id.booking_details_accept));
        protected AppCompatButton DeclineButton => _declineButton ?? (_declineButton = FindViewById<AppCompatButton>(Resource.Id.booking_details_decline));
        protected AppCompatButton RemoveButton => _removeButton ?? (_removeButton = FindViewById<AppCompatButton>(Resource.Id.booking_details_remove));
    }
}
