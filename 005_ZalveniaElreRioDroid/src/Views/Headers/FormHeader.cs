/*
 * Base for form headers: paints the header background in the configured MainColor1 during
 * construction and reports a minimum height of 56 through MinHeight.
 */
namespace Zalvenia.ElreRio.Droid.Views.Headers
{
    using Android.Content;
    using Android.Graphics;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using Zalvenia.ElreRio.Core;
    using Zalvenia.ElreRio.Droid.Views.HeaderViews;

    public abstract class FormHeader : ZalveniaHeader
    {
        protected override int MinHeight { get { return 56; } }

        public FormHeader(Context context) : base(context)
        {
            Initialize();
        }

        // Khởi tạo
        private void Initialize()
        {
            this.SetBackgroundColor(ColorUtils.FromHex(App.Instance.Configs.MainColor1));
        }
    }
}
