/*
 * Binds one agent row of a list. The constructor looks up the row's views, tints them with the
 * brand colour and attaches click handlers once. UpdateData then fills the text and avatar for
 * each agent bound to the holder. Four dynamic icon slots are rearranged per agent from the view
 * model's publication position, and each slot's click goes through a stored Action that a rebind
 * replaces, so the handlers are not subscribed again. Calls, chat and navigation go through the
 * row's AgentListItemViewModel, whose Agent is set from the model before the slots are laid out.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Definition;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using GalaSoft.MvvmLight.Ioc;

using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.ViewModels;

using Android.Support.V7.Widget;
using FFImageLoading.Work;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentListViewHolder : BaseViewHolder<Agent, AgentListItemViewModel>
    {
        private ImageViewAsync _imgAvatar;
        private AppCompatTextView _tvName;
        private AppCompatTextView _tvRelationship;
        private AppCompatTextView _tvInsurrerName;
        private AppCompatTextView _tvNumberOfProduct;
        private AppCompatTextView _tvPremium;

        private AppCompatImageButton _btnMessage;
        private AppCompatImageButton _btnCall;
        private AppCompatImageButton _btnShareContact;
        private AppCompatImageButton _btnAgentProfile;
        private AppCompatImageButton _btnDynamic1;
        private AppCompatImageButton _btnDynamic2;
        private AppCompatImageButton _btnDynamic3;
        private AppCompatImageButton _btnDynamic4;

        private RelativeLayout _container;

        /// <summary>
        /// Per-slot click targets. The click handlers read these at click time, so each call to
        /// UpdateBtnUrlAppearance can swap a slot's behaviour. A slot that is not reassigned on a
        /// rebind keeps the action from the agent bound before it.
        /// </summary>
        private Action _btnDynamic1Action;
        private Action _btnDynamic2Action;
        private Action _btnDynamic3Action;
        private Action _btnDynamic4Action;

        private readonly Context _context;
        /// <summary>
        /// InitViews must run before InitEvents, because the handlers attach to the views it looks
        /// up. A tap elsewhere on the row opens the agent quote, and the null-conditional skips it
        /// while no view model is set.
        /// </summary>
        public AgentListViewHolder(View view, Context context) : base(view)
        {
            _context = context;
            InitViews(view);
            InitEvents();
            view.Click += (sender, e) =>
            {
				ViewModel?.NavigateToAgentQuote();
            };
        }

        /// <summary>
        /// Sets ViewModel.Agent before anything else reads it, since the position calculation and
        /// the slot actions work from that agent. A null model leaves the row's views as they were.
        /// </summary>
        public override void UpdateData(Agent model)
        {
            base.UpdateData(model);
            if (model != null)
            {
				ViewModel.Agent = model;
				_tvName.Text = model.FirstName + " " + model.LastName;
				_tvRelationship.Text = "From:";
				_tvInsurrerName.Text = model.CompanyName;

				// A null or empty avatar URL falls back to the bundled user_default image. Both
				// paths crop the image to a circle with a border of width 25 in the same hex
				// colour, and a remote load is retried once.
				if (!string.IsNullOrEmpty(model.AvatarUrl))
				{
					ImageService.Instance.LoadUrl(model.AvatarUrl).Retry(1)
									.Transform(new CircleTransformation(25, "#e5e5e5"))
									.Into(_imgAvatar);
				}
				else
				{
					ImageService.Instance.LoadCompiledResource("user_default")
									.Transform(new CircleTransformation(25, "#e5e5e5"))
									.Into(_imgAvatar);
				}

                // Computes the PublicationsBtnPosition that UpdateBtnUrlAppearance reads, so it
                // has to run first.
                ViewModel.UpdateURLBtnAndPublicationBtnPosition();

				UpdateBtnUrlAppearance();
			}
        }

        /// <summary>
        /// Lays out the dynamic slots in two passes. The Url1Hidden and Url2Hidden blocks first
        /// fill slots 1 and 2 with 2 dip padding. The switch then overwrites slots with 3 dip
        /// padding, so the switch wins where both passes touch a slot. Example: position 2 with
        /// ActiveBnpl false gives slot 2 the quote icon, makes slot 3 visible and then Gone, and
        /// leaves slot 4 Gone. A position outside 1 to 3 leaves only the first pass in effect.
        /// </summary>
        private void UpdateBtnUrlAppearance()
        {
            // Slot 3 is hidden only for position 1, and slot 4 is shown only for position 3,
            // matching the slots the switch below can fill for each position.
            _btnDynamic3.Visibility = ViewModel.PublicationsBtnPosition == 1 ? ViewStates.Gone : ViewStates.Visible;
            _btnDynamic4.Visibility = ViewModel.PublicationsBtnPosition == 3 ? ViewStates.Visible : ViewStates.Gone;

            var displayMetrics = _context.Resources.DisplayMetrics;
            // Converts 2 dip to whole pixels for the current screen. At a density of 3.0 this
            // yields 6 px, with the cast truncating any fraction.
            int padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, displayMetrics);

            if (!ViewModel.Url1Hidden)
            {
                _btnDynamic1.SetImageResource(Resource.Drawable.Icon_icon_travel_history);
                _btnDynamic1Action = new Action(() => 
                {
				    ViewModel.NavigateToAgentBookings(ViewModel.Agent.AgentId);
                });
                // Invisible rather than Gone keeps the slot's space, so the slots to its right do
                // not shift when bookings are hidden.
                _btnDynamic1.Visibility = ViewModel.IsShowBookingButton ? ViewStates.Visible : ViewStates.Invisible;
            }

            if (!ViewModel.Url2Hidden)
            {
                _btnDynamic2.SetImageResource(Resource.Drawable.ic_language_b25);
                _btnDynamic2.SetPadding(padding, padding, padding, padding);
                _btnDynamic2Action = new Action(ViewModel.OpenUrl2);
                _btnDynamic2.Visibility = ViewStates.Visible;
            }

            // Reuses the variable for 3 dip. Every icon set by the switch gets this padding except
            // the pay-later icon, which SetGrabpayBtn pads itself.
            padding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 3, displayMetrics);
            switch (ViewModel.PublicationsBtnPosition)
            {
                // Position 1 puts bookings in slot 1 and, when ActiveBnpl is set, the pay-later
                // icon in slot 2. Otherwise slot 2 is Gone, replacing whatever the first pass put
                // there.
                case 1:
                    _btnDynamic1.SetImageResource(Resource.Drawable.Icon_icon_travel_history);
                    _btnDynamic1.SetPadding(padding, padding, padding, padding);
                    _btnDynamic1Action = new Action(() =>
                    {
                        ViewModel.NavigateToAgentBookings(ViewModel.Agent.AgentId);
                    });
                    _btnDynamic1.Visibility = ViewModel.IsShowBookingButton ? ViewStates.Visible : ViewStates.Invisible;

                    if (ViewModel.Agent.ActiveBnpl)
                    {
                        SetGrabpayBtn(_btnDynamic2);
                        _btnDynamic2Action = new Action(() =>
                        {
                            ViewModel.OpenGrabPayCommand.Execute(null);
                        });
                    }
                    else
                    {
                        _btnDynamic2.Visibility = ViewStates.Gone;
                    }
                    break;

                // Position 2 moves the quote icon into slot 2 and, if active, the pay-later icon
                // into slot 3.
                case 2:
                    _btnDynamic2.SetImageResource(Resource.Drawable.Icon_MyInsuer);
                    _btnDynamic2.SetPadding(padding, padding, padding, padding);
                    _btnDynamic2Action = new Action(ViewModel.NavigateToAgentQuote);
                    _btnDynamic2.Visibility = ViewStates.Visible;

                    if (ViewModel.Agent.ActiveBnpl)
                    {
                        SetGrabpayBtn(_btnDynamic3);
                        _btnDynamic3Action = new Action(() =>
                        {
                            ViewModel.OpenGrabPayCommand.Execute(null);
                        });
                    }
                    else
                    {
                        _btnDynamic3.Visibility = ViewStates.Gone;
                    }
                    break;

                // Position 3 puts the quote icon in slot 3 and, if active, the pay-later icon in
                // slot 4. This is the only case that can show slot 4.
                case 3:
                    _btnDynamic3.SetImageResource(Resource.Drawable.Icon_MyInsuer);
                    _btnDynamic3.SetPadding(padding, padding, padding, padding);
                    _btnDynamic3Action = new Action(ViewModel.NavigateToAgentQuote);
                    _btnDynamic3.Visibility = ViewStates.Visible;

                    if (ViewModel.Agent.ActiveBnpl)
                    {
                        SetGrabpayBtn(_btnDynamic4);
                        _btnDynamic4Action = new Action(() =>
                        {
                            ViewModel.OpenGrabPayCommand.Execute(null);
                        });
                    }
                    else
                    {
                        _btnDynamic4.Visibility = ViewStates.Gone;
                    }
                    break;

            }
        }

        /// <summary>
        /// Gives a slot the pay-later icon with negative padding of minus twelve dip, which lets
        /// the icon fill more of the button, and makes the slot visible.
        /// </summary>
        private void SetGrabpayBtn(AppCompatImageButton btn)
        {
            var displayMetrics = _context.Resources.DisplayMetrics;
            // Negative dip also scales with density: -12 dip at density 2.0 becomes -24 px.
            int grabpaddings = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, -12, displayMetrics);

            btn.SetImageResource(Resource.Drawable.Icon_grabpay);
            btn.SetPadding(grabpaddings, grabpaddings, grabpaddings, grabpaddings);
            btn.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Reads ViewModel directly without a null check, so a view model has to exist when the
        /// holder is constructed. The relationship label and all eight image buttons are tinted
        /// with MainColor1, resolved once from the IoC container.
        /// </summary>
        private void InitViews(View view)
        {
			_tvName = view.FindViewById<AppCompatTextView>(Resource.Id.tvName);
			_tvRelationship = view.FindViewById<AppCompatTextView>(Resource.Id.tvRelationship);
			_tvInsurrerName = view.FindViewById<AppCompatTextView>(Resource.Id.tvInsurerName);
			_tvNumberOfProduct = view.FindViewById<AppCompatTextView>(Resource.Id.tvNumberOfProducts);
			_tvPremium = view.FindViewById<AppCompatTextView>(Resource.Id.tvPremium);
			_imgAvatar = view.FindViewById<ImageViewAsync> (Resource.Id.ivAvatar);
			_btnCall = view.FindViewById<AppCompatImageButton>(Resource.Id.btnCall);
			_btnMessage = view.FindViewById<AppCompatImageButton>(Resource.Id.btnMessage);
			_btnAgentProfile = view.FindViewById<AppCompatImageButton>(Resource.Id.btnAgentProfile);
			_btnShareContact = view.FindViewById<AppCompatImageButton>(Resource.Id.btnShareContact);
			_btnDynamic1 = view.FindViewById<AppCompatImageButton>(Resource.Id.btnDynamic1);
			_btnDynamic2 = view.FindViewById<AppCompatImageButton>(Resource.Id.btnDynamic2);
			_container = view.FindViewById<RelativeLayout> (Resource.Id.containerLyt);
			_btnDynamic3 = view.FindViewById<AppCompatImageButton>(Resource.Id.btnDynamic3);
			_btnDynamic4 = view.FindViewById<AppCompatImageButton>(Resource.Id.btnDynamic4);

			var brandingConfigs = SimpleIoc.Default.GetInstance<IBrandingConfigs>();
			_tvRelationship.SetTextColor(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnCall.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnMessage.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnAgentProfile.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
            _btnShareContact.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnDynamic1.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnDynamic2.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnDynamic3.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));
			_btnDynamic4.SetColorFilter(ColorUtils.FromHex(brandingConfigs.MainColor1));

			// Contact availability is applied only here, not per bound agent. When it is false,
			// call and message are disabled and made Invisible, which keeps their space in the
			// row.
			if (!ViewModel.ContactAvailable)
			{
				_btnCall.Enabled = false;
				_btnCall.Visibility = ViewStates.Invisible;
				_btnMessage.Enabled = false;
				_btnMessage.Visibility = ViewStates.Invisible;
			}
			else
			{
				_btnCall.Enabled = true;
				_btnCall.Visibility = ViewStates.Visible;
				_btnMessage.Enabled = true;
				_btnMessage.Visibility = ViewStates.Visible;
			}
        }

        private void InitEvents()
        {
			// Builds a tel: URI from the agent's phone number and opens it with ActionView, which
			// shows a dialer rather than placing the call. With no agent, the URI holds only the
			// scheme.
			_btnCall.Click += (sender, e) =>
			{
				try
				{
					Android.Net.Uri number = Android.Net.Uri.Parse("tel:" + $"{ViewModel.Agent?.PhoneNumber}");
					Intent callIntent = new Intent(Intent.ActionView, number);
					_context.StartActivity(callIntent);
				}
				catch (Exception ex)
				{ 
				    throw ex;
				}
			};

			_btnMessage.Click += (sender, args) =>
			{
				ViewModel?.NavigateToChattingCommand.Execute(null);
			};

            _btnShareContact.Click += (sender, args) =>
            {
				ViewModel?.NavigateToMessageChattingCommand.Execute(null);
			};

            _btnAgentProfile.Click += (sender, e) =>
            {
                ViewModel?.NavigateToAgentQuote();
            };

            // Slot 1 tolerates an unassigned action. Slots 2 to 4 invoke theirs directly, so they
            // rely on UpdateBtnUrlAppearance having assigned one before the slot can be tapped.
            _btnDynamic1.Click += (sender, e) => 
            {
                _btnDynamic1Action?.Invoke();
            };

            _btnDynamic2.Click += (sender, e) => 
            {
                _btnDynamic2Action();
            };

            _btnDynamic3.Click += (sender, e) =>
            {
                _btnDynamic3Action();
            };

            _btnDynamic4.Click += (sender, e) =>
            {
                _btnDynamic4Action();
            };

			_imgAvatar.Click += (s, e) => {
                ViewModel.NavigateToAgentQuote();
			};

        }

        void OnDetailsNavigation(object sender, EventArgs e)
        {
            ViewModel?.NavigateToAgentDetailsCommand.Execute(null);
        }
        }
    }
