/*
 * Shows a chat section's title, the day string the adapter passes in, in the row's timeTextView,
 * looking the view up once and then caching it.
 */
using Android.Support.V7.Widget;
using Android.Views;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class AgentChatHeaderViewHolder : RecyclerView.ViewHolder
    {
        AppCompatTextView _dateTextView;
        private AppCompatTextView DateTextView => _dateTextView ?? (_dateTextView = ItemView.FindViewById<AppCompatTextView>(Resource.Id.timeTextView));

        public AgentChatHeaderViewHolder(View itemView) : base(itemView)
        {
        }

        public void UpdateData(string date)
        {
            DateTextView.Text = date;
        }
    }
}
