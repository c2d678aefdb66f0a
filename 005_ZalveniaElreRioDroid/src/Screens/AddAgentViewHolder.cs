/*
 * Binds one Agent to a search-result row: name, company, join month, rating, a circular avatar and
 * an add button. The add button opens a ReferralDialog on the owning fragment. The dialog's
 * callback stores the referral value and type on the row's view model and then runs
 * AddAgentCommand. Tapping anywhere else on the row runs the view model's agent-details
 * navigation.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Views;
using Android.Views;
using Dorveza.Droid.Views;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AddAgentViewHolder : BaseViewHolder<Agent, AddAgentItemViewModel>
    {
        #region Fields
		ImageViewAsync _imgAvatar;
		AppCompatTextView _tvName;
		AppCompatTextView _tvInsuranceName;
		AppCompatTextView _tvDate;
        AppCompatImageButton _btnAdd;
        RatingBar _rating;
        AddAgentFragment _context;
        #endregion Fields

        #region Constructor/Destructor
        public AddAgentViewHolder(View view, AddAgentFragment context) : base(view)
        {
            // InitViews must run before InitEvents, because the click handler is attached to
            // _btnAdd, which InitViews looks up.
            InitViews(view);
            InitEvents(view);
            _context = context;
        }
		#endregion Constructor/Destructor

		#region Lifecycle
		public override void UpdateData(Agent agent)
		{
            base.UpdateData(agent);

            // The agent is given to the view model as well, so the add and details commands act on
            // the agent this recycled row now shows.
            this.ViewModel.Agent = agent;
            _tvName.Text = agent.FullName;
            // Only a null company name falls back to the generic insurance label; an empty string
            // is shown as it is.
            _tvInsuranceName.Text = agent.CompanyName ?? AppResources.Insurance;
            // Month abbreviation and four-digit year, formatted with the current culture.
            _tvDate.Text = string.Format(AppResources.JoinedSinceTemplate, agent.CreatedAtUTC.ToString("MMM yyyy"));
            _rating.Rating = agent.Rating;

            // Both branches load an image, so a recycled row never keeps the previous agent's
            // avatar. The same circle transformation keeps remote and default avatars looking
            // alike. A remote URL is retried once.
            if (!string.IsNullOrEmpty(agent.AvatarUrl))
            {
                ImageService.Instance.LoadUrl(agent.AvatarUrl)
                                     .Transform(new CircleTransformation(25, "#e5e5e5"))
                                     .Retry(1)
                                     .IntoAsync(_imgAvatar);
            }
            else
            {
                ImageService.Instance.LoadCompiledResource("user_default")
                            .Transform(new CircleTransformation(25, "#e5e5e5"))
                            .IntoAsync(_imgAvatar);
            }

            // Visibility is set both ways because holders are reused; the button hides for agents
            // already linked to the current customer.
            _btnAdd.Visibility = agent.IsLinkedToCurrentCustomer ? ViewStates.Gone : ViewStates.Visible;
		}
		#endregion Lifecycle

		#region Inits
        private void InitViews(View view)
        {
            _tvName = view.FindViewById<AppCompatTextView>(Resource.Id.tvName);
            _tvInsuranceName = view.FindViewById<AppCompatTextView>(Resource.Id.tvInsuranceName);
            _tvDate = view.FindViewById<AppCompatTextView>(Resource.Id.tvDate);
            _imgAvatar = view.FindViewById<ImageViewAsync>(Resource.Id.imgAvatar);
            _rating = view.FindViewById<RatingBar>(Resource.Id.ratingview);
            _btnAdd = view.FindViewById<AppCompatImageButton>(Resource.Id.btnAdd);

            // The add button is tinted once per holder with the app's configured main colour.
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            _btnAdd.SetColorFilter(color);
        }

        private void InitEvents(View view)
        {
            _btnAdd.Click += (sender, e) =>
            {
                var dialog = new ReferralDialog();
                dialog.ReferralCallBack = ReferralDialogOK;
                dialog.Show(_context.FragmentManager, "ADD_AGENT");
            };

			view.Click += (sender, e) => {
				// Reads ViewModel at click time, so a recycled row opens the agent it shows at
				// that moment. Nothing happens if the view model is null.
				ViewModel?.NavigateToAgentDetailsCommand.Execute(null);
			};
        }

        private void ReferralDialogOK(string refval, int reftype)
        {
            // Both referral fields are set on the view model before AddAgentCommand runs.
            ViewModel.RefVal = refval;
            ViewModel.RefType = reftype;
			ViewModel.AddAgentCommand.Execute(null);
        }
		#endregion Inits
    }
}
