/*
 * Binds one Document to a list row by filling a title and a subtitle text view. A tap on the row
 * opens one of two screens, chosen by the document's title.
 */
using Android.Support.V7.Widget;
using Android.Views;

using Dorveza.Droid.Views;

using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentViewHolder : BaseViewHolder<Document>
    {
        #region Defines
        AppCompatTextView _titleTextView;
        AppCompatTextView _subtitleTextView;

        AppCompatTextView TitleTextView
        {
            // The view is looked up on first access and cached in the field, so later rebinds of a
            // recycled row skip the search.
            get => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.mdTextView1));
        }

        AppCompatTextView SubtitleTextView
        {
            get => _subtitleTextView ?? (_subtitleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.mdTextView2));
        }
        #endregion
        public MyDocumentViewHolder(View itemView) : base(itemView)
        {
            itemView.Click += (sender, e) =>
            {
                // A title containing "KYC" in any letter case, or exactly equal to the diagnostic
                // title, opens the read-only view screen. Every other document opens the edit
                // screen. _model is read at tap time, so the check uses whatever model the row was
                // last bound to.
                if (_model.Title.ToUpper().Contains("KYC") || _model.Title == "Diagnostic for financial life stage")
                {
                    Navigator.NavigateTo((int)ScreenKey.MyDocumentView, _model.DocumentId);
                }
                else
                {
                    Navigator.NavigateTo((int)ScreenKey.MyDocumentEdit, _model.DocumentId);
                }
            };
        }

        public override void UpdateData(Document model)
        {
            base.UpdateData(model);
            // A null model leaves the text from the previous binding in the recycled row's views.
            if(model != null)
            {
                TitleTextView.Text = model.Title;
                SubtitleTextView.Text = model.Subtitle;
            }
        }
    }
}
