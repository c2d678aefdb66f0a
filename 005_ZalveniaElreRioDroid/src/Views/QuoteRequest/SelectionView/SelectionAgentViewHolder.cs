/*
 * Binds one agent to a list row: the first name, a circular avatar loaded from the agent's URL or
 * the "user_default" resource, and a tick image that reflects IsSelected. A click on the row calls
 * OnClick, which the creator of the holder supplies.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using FFImageLoading.Transformations;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using System.Threading.Tasks;
using Android.Support.V7.Widget;
using FFImageLoading.Views;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView
{
    public class SelectionAgentViewHolder : RecyclerView.ViewHolder
    {
        private ImageViewAsync _imgAgent;
        private ImageViewAsync _imgTick;
        private AppCompatTextView _tvName;
        private Context _context;
        private bool _isSelected;

        /// <summary>
        /// Redraws the tick at once: when selected it uses the checked drawable tinted with the
        /// configured MainColor1, otherwise the unchecked drawable with no tint.
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                if (_isSelected)
                {
                    var tintColor = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
                    _imgTick.SetColorFilter(tintColor);
                    _imgTick.SetImageResource(Resource.Drawable.ic_check_box_selected);
                }
                else
                {
                    _imgTick.SetColorFilter(null);
                    _imgTick.SetImageResource(Resource.Drawable.ic_check_box_normal);
                }
            }
        }

        public Action OnClick { get; set; }

        public SelectionAgentViewHolder(View itemView, Context context) : base(itemView)
        {
            _context = context;
            InitViews(itemView);
        }

        public void UpdateData(Agent agent)
        {
            // A null agent leaves the name and image from any earlier binding in place.
            if (agent == null)
            {
                return;
            }
            _tvName.Text = agent.FirstName;
            if (!string.IsNullOrEmpty(agent.AvatarUrl))
            {
                // The load runs on a background task and is not awaited, so UpdateData returns
                // before the avatar appears.
                Task.Run(async () => await ImageService.Instance.LoadUrl(agent.AvatarUrl)
                                                        .Transform(new CircleTransformation())
                                                        .IntoAsync(_imgAgent));
            }
            else
            {
                Task.Run(async () => await ImageService.Instance.LoadCompiledResource("user_default")
                                                        .Transform(new CircleTransformation())
                                                        .IntoAsync(_imgAgent));
            }
        }

        private void InitViews(View view)
        {
            _tvName = view.FindViewById<AppCompatTextView>(Resource.Id.tvName);
            _imgAgent = view.FindViewById<ImageViewAsync>(Resource.Id.imgAgent);
            _imgTick = view.FindViewById<ImageViewAsync>(Resource.Id.imgTick);

            var typeFace = TypefaceManager.Instance.GetFont(_context, "Fonts/OpenSans-Regular.ttf");
            _tvName.Typeface = typeFace;
            // Attached once per holder. OnClick is read at click time, so replacing it on rebind
            // changes the target without stacking handlers.
            ItemView.Click += (sender, e) =>
            {
                OnClick?.Invoke();
            };
        }
    }
}
