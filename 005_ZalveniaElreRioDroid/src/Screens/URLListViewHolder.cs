/*
 * Binds one URL row: UpdateData shows the item's title and keeps its handler, and a tap on the row
 * runs the handler from the last item bound.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Dorveza.Droid.Views;
    public class URLListViewHolder : BaseViewHolder<URLItem>
    {
        private System.Action _onClick;
        private AppCompatTextView _titleTextView;
        private AppCompatTextView TitleTextView => _titleTextView ?? (_titleTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.titleTextView));
        public URLListViewHolder(View itemView) : base(itemView)
        {
            // The click handler is attached once, here, and reads _onClick when tapped; rebinding
            // the holder to another item changes the action without adding more handlers.
            itemView.Click += (sender, e) =>
            {
                _onClick?.Invoke();
            };
        }
        
        public override void UpdateData(URLItem model)
        {
            base.UpdateData(model);
            // A null model leaves the previous title and handler in place.
            if (model != null)
            {
                TitleTextView.Text = model.Title;
                _onClick = model.Handler;
            }
        }
    }
}
