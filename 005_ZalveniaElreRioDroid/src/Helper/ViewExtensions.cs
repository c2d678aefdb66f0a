/*
 * Style presets for text views, buttons and multi-line edit texts, plus a helper that detaches a
 * view from its parent. Each preset loads an Open Sans font through TypefaceManager, so fonts come
 * from one cache.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;
using Dorveza.Droid.Helpers;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Primary detail text is black, 15sp and semibold; SetSubDetailStyle below is the smaller
        /// gray counterpart at 13sp.
        /// </summary>
        public static void SetDetailStyle(this TextView textView)
        {
            textView.SetTextColor(Color.Black);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 15F);
            textView.SetTypeface(TypefaceManager.Instance.GetFont(textView.Context, TypefaceManager.OpenSansSemibold), TypefaceStyle.Normal);
        }
        
        public static void SetSubDetailStyle(this TextView textView)
        {
            textView.SetTextColor(Color.Gray);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 13F);
            textView.SetTypeface(TypefaceManager.Instance.GetFont(textView.Context, TypefaceManager.OpenSansSemibold), TypefaceStyle.Normal);
        }

        /// <summary>
        /// The three button presets share all-caps off and 14sp regular text, and differ only in
        /// text color and background drawable: white on blue for submit, red or green on white for
        /// delete and check.
        /// </summary>
        public static void WithSubmitStyle(this Button button)
        {
            button.SetAllCaps(false);
            button.SetTextSize(Android.Util.ComplexUnitType.Sp, 14F);
            button.Typeface = TypefaceManager.Instance.GetFont(button.Context, TypefaceManager.OpenSansRegular);
            button.SetTextColor(Color.White);
            button.SetBackgroundResource(Resource.Drawable.button_blue);
        }

        public static void WithDeleteStyle(this Button button)
        {
            button.SetAllCaps(false);
            button.SetTextSize(Android.Util.ComplexUnitType.Sp, 14F);
            button.Typeface = TypefaceManager.Instance.GetFont(button.Context, TypefaceManager.OpenSansRegular);
            button.SetTextColor(Color.Red);
            button.SetBackgroundResource(Resource.Drawable.button_white);
        }
        
        public static void WithCheckStyle(this Button button)
        {
            button.SetAllCaps(false);
            button.SetTextSize(Android.Util.ComplexUnitType.Sp, 14F);
            button.Typeface = TypefaceManager.Instance.GetFont(button.Context, TypefaceManager.OpenSansRegular);
            button.SetTextColor(ResourcesUtil.GetColor(Resource.Color.green));
            button.SetBackgroundResource(Resource.Drawable.button_white);
        }
        
        /// <summary>
        /// The background is built in code rather than from a drawable resource: a light fill with
        /// a 1dp gray border. Text is aligned to the top-left so multi-line input starts on the
        /// first line, with 5dp padding on every side.
        /// </summary>
        public static void WithMultipleLineDescriptionStyle(this EditText editText)
        {
            GradientDrawable drawable = new GradientDrawable();
            var strokeWidth = (int) UnitConverter.ConvertDpToPx(editText.Context, 1);
            drawable.SetStroke(strokeWidth, Color.Rgb(181, 181, 181));
            drawable.SetColor(Color.Rgb(249, 249, 249));
            editText.SetTypeface(TypefaceManager.Instance.GetFont(editText.Context, TypefaceManager.OpenSansRegular), TypefaceStyle.Normal);
            editText.Background = drawable;
            editText.Gravity = Android.Views.GravityFlags.Top | Android.Views.GravityFlags.Left;
            var color = ResourcesUtil.GetColor(editText.Context, Resource.Color.darkpurple);
            editText.SetTextColor(color);
            // The int cast truncates the converted float, so a result of 7.5px becomes 7px.
            var paddingInPx = (int)UnitConverter.ConvertDpToPx(editText.Context, 5);
            editText.SetPadding(paddingInPx, paddingInPx, paddingInPx, paddingInPx);
        }

        public static void RemoveFromParent(this Android.Views.View view)
        {
            // A view without a parent is left alone, so a second call does nothing once the view
            // has been removed.
            if(view.Parent != null)
               (view.Parent as Android.Views.ViewGroup).RemoveView(view);
        }

        /// <summary>
        /// Red 13sp regular text, the same size as SetSubDetailStyle.
        /// </summary>
        public static void WithErrorStyle(this TextView textView)
        {
            textView.SetTextColor(Color.Red);
            textView.SetTextSize(Android.Util.ComplexUnitType.Sp, 13F);
            Typeface fontTypeface = TypefaceManager.Instance.GetFont(textView.Context, TypefaceManager.OpenSansRegular);
            textView.Typeface = fontTypeface;
        }
    }
}
