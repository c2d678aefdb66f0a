/*
 * Binds a list of GridItem objects to a RecyclerView, using two row layouts. A row whose title is
 * "PayLater" uses the pay-later layout, and every other row uses the standard menu item layout.
 * Only standard rows are filled with title, warnings and icon, but every row gets a click listener
 * that runs the item's OnClick. Both holders give their shadow view a top-to-bottom gradient built
 * from a configured colour.
 */
using System.Collections.Generic;

using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Support.V7.Widget;

using Dorveza.Droid.Helpers;

using FFImageLoading;
using FFImageLoading.Views;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class InsuranceMenuAdapter : RecyclerView.Adapter
	{
        /// <summary>
        /// View type for pay-later rows; all other rows use 0.
        /// </summary>
        private const int PayLater = 1;
        private readonly List<GridItem> _dataSource;

        /// <summary>
        /// A null list reports 0 rows.
        /// </summary>
        public override int ItemCount => _dataSource?.Count ?? 0;

		public InsuranceMenuAdapter(List<GridItem> dataSource) => _dataSource = dataSource;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			// Pay-later holders have no Load, so only standard rows are filled with data.
			if (holder is InsuranceMenuViewHolder vh)
				vh.Load(_dataSource[position]);
			
            // A new listener is set on every bind, so a recycled view always acts on the item now
            // at this position.
            holder.ItemView.SetOnClickListener(new InsuranceMenuItemClickListener(_dataSource[position]));
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
            if (viewType == PayLater){
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.pay_later_item_layout, parent, false);
				return new PayLaterViewHolder(itemView);
			}
			else{
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_insurancemenu_item, parent, false);
                return new InsuranceMenuViewHolder(itemView);
            }
		}

        public override int GetItemViewType(int position)
        {
            // Exact, case-sensitive match on the title text.
            if (_dataSource[position].Title == "PayLater")
                return PayLater;

            return 0;
        }

        public class InsuranceMenuViewHolder : RecyclerView.ViewHolder
		{
			public InsuranceMenuViewHolder(View itemView) : base(itemView)
			{           
                _ivIcon = itemView.FindViewById<ImageViewAsync>(Resource.Id.iv_icon);
                _ivWarning = itemView.FindViewById<ImageView>(Resource.Id.iv_warning);
				_tvTitle = itemView.FindViewById<TextView>(Resource.Id.tv_title);
                _tvWarning = itemView.FindViewById<TextView>(Resource.Id.tv_warning);
                _shadowView = itemView.FindViewById(Resource.Id.shadowView);

                // The warning text is fixed here; Load only switches its visibility for each item.
                _tvWarning.Text = "Add to make them Jalvarel Members!";
                _tvWarning.SetTextColor(ColorUtils.FromHex(App.Instance.Configs.MainColor3));

                // Takes the colour's hex text, puts "88" in front and parses it as base 16. For
                // example, "1A2B3C" becomes 0x881A2B3C, so "88" fills the top byte, which Android
                // colour ints read as alpha.
                var colorString = App.Instance.Configs.MainColor3.ToString("X").Insert(0,"88");
                // The gradient runs from that colour to 0, which is fully transparent, down the
                // shadow view.
                var gd = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { System.Convert.ToInt32(colorString, 16), 0, 0 });
                _shadowView.Background = gd;
			}

            public InsuranceMenuViewHolder(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

			public void Load(GridItem model)
			{
				_tvTitle.Text = model.Title;

				// Invisible hides the icon but keeps its space, so the row layout does not shift.
				_ivWarning.Visibility = model.Warning ? ViewStates.Visible : ViewStates.Invisible;

                _tvWarning.Visibility = model.DependentsWarning ? ViewStates.Visible : ViewStates.Invisible;

                // A remote IconUrl takes priority. Otherwise Icon is used as a drawable name and
                // must be non-null, because it is compared with Equals.
                if(!string.IsNullOrEmpty(model.IconUrl)){
                    FFImageLoading.ImageService.Instance.LoadUrl(model.IconUrl).Into(_ivIcon);
                }else{
                    // ic_add_policy clears any tint and ic_grab_pay_square leaves the current
                    // filter as it is. Every other local icon is tinted with MainColor3.
                    if (model.Icon.Equals("ic_add_policy")){
                        _ivIcon.SetColorFilter(null);  
                    }else if(!model.Icon.Equals("ic_grab_pay_square")){
                        _ivIcon.SetColorFilter(ColorUtils.FromHex(App.Instance.Configs.MainColor3));
                    }
                    _ivIcon.SetImageResource(ResourcesUtil.GetDrawable(model.Icon));
           			// Padding is set only for these two icon names; no other branch changes it.
           			if (model.Icon.Equals("ic_download_report"))
                    {
                        _ivIcon.SetPadding(10, 3, -10, 3);
                    }
                    if (model.Icon.Equals("ic_safe"))
                    {
						_ivIcon.SetPadding(12, 12, 12, 12);
					}

                }


			}

			private ImageViewAsync _ivIcon;
            private ImageView _ivWarning;
			private TextView _tvTitle, _tvWarning;
            private View _shadowView;

        }

        /// <summary>
        /// Holder for the pay-later row; it only sets up the shadow gradient, using MainColor2
        /// instead of MainColor3.
        /// </summary>
        public class PayLaterViewHolder : RecyclerView.ViewHolder
        {
            public PayLaterViewHolder(View itemView) : base(itemView)
            {
                _ivIcon = itemView.FindViewById<ImageView>(Resource.Id.iv_icon);
                _shadowView = itemView.FindViewById(Resource.Id.shadowView);

                var colorString = App.Instance.Configs.MainColor2.ToString("X").Insert(0, "88");
                var gd = new GradientDrawable(GradientDrawable.Orientation.TopBottom, new int[] { System.Convert.ToInt32(colorString, 16),0,0 });
                 _shadowView.Background = gd;
            }

            public PayLaterViewHolder(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            private ImageView _ivIcon;
            private View _shadowView;

        }


		/// <summary>
		/// Holds one item and runs its OnClick when tapped. A null item or a null callback makes
		/// the tap do nothing.
		/// </summary>
		public class InsuranceMenuItemClickListener : Java.Lang.Object, View.IOnClickListener
		{
            private readonly GridItem model;

            public InsuranceMenuItemClickListener(GridItem model) => this.model = model;

            public void OnClick(View v) => model?.OnClick?.Invoke();
		}
	}
}
