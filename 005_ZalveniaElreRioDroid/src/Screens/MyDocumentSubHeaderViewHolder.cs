/*
 * Holds a section header row and writes the group title into its txt_header text view. The view is
 * found once and cached.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class MyDocumentSubHeaderViewHolder : BaseViewHolder<GroupSections<string>>
    {
        private AppCompatTextView _myDocumentHeaderNameTextView;

        private AppCompatTextView MyDocumentHeaderNameTextView => _myDocumentHeaderNameTextView ?? (_myDocumentHeaderNameTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.txt_header));

        public MyDocumentSubHeaderViewHolder(View itemView)
            : base(itemView)
        {
        }

        /// <summary>
        /// Only the title text is set. The holder keeps no other state.
        /// </summary>
        public void UpdateData(string headerName)
        {
            MyDocumentHeaderNameTextView.Text = headerName;
        }
    }
}
