/*
 * Adds a full-height coloured background behind the subclass content of every home-style header.
 * The base constructor has already inflated and added ContentView, so this constructor inflates
 * the home background into the same layout. It then stretches the background between top and
 * bottom, colours it from configuration and raises ContentView back to the front.
 */
using Android.Content;
using Android.Support.Percent;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using FFImageLoading;
using FFImageLoading.Work;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Droid.Helper;

namespace Zalvenia.ElreRio.Droid.Views.HeaderViews
{
    public abstract class HomeHeader : ZalveniaHeader
    {

        protected HomeHeader(Context context)
            : base(context)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Runs after ZalveniaHeader has added ContentView, so the background is added after it
            // and would be drawn on top.
            View contentView = View.Inflate(this.Context, Resource.Layout.view_home_header, this);
            var logoImageBackground = (contentView.FindViewById<ImageView>(Resource.Id.logoImageBackground));
            logoImageBackground.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.BackgroundColor1));

            // Aligning to both the parent's top and bottom makes the background span the whole
            // header height, which ZalveniaHeader fixes in OnMeasure.
            var layoutParams = new PercentRelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            layoutParams.AddRule(LayoutRules.AlignParentTop);
            contentView.LayoutParameters = layoutParams;

            ContentView.BringToFront();
        }

    }
}
