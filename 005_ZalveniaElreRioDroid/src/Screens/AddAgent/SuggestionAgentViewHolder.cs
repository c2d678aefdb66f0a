/*
 * One suggestion row: it shows a string in a text view and raises OnViewClick with the row's model
 * when the row is tapped. The views are looked up and the click is wired once, in the constructor.
 */
using Dorveza.Droid.Views;
using System;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using Dorveza.Core.Helpers;
using static Android.Support.V7.Widget.RecyclerView;

namespace Zalvenia.ElreRio.Droid.Screens.AddAgent
{
    public class SuggestionAgentViewHolder : BaseViewHolder<string>
    {
        private AppCompatTextView _tvSuggestion;

        public event System.Action<string> OnViewClick;

        public SuggestionAgentViewHolder(View view) : base(view)
        {
            InitViews(view);
            InitEvents(view);
        }

        public override void UpdateData(string model)
        {
            // The base call runs before the text is set, so the model and the shown text are
            // updated together.
            base.UpdateData(model);

            _tvSuggestion.Text = model;
        }

        private void InitViews(View view)
        {
            _tvSuggestion = view.FindViewById<AppCompatTextView>(Resource.Id.suggest_txt);
        }

        private void InitEvents(View view)
        {
            // This is subscribed once per holder. The row's current model is read at click time,
            // so a recycled holder reports the string it is bound to now.
            view.Click += (sender, e) =>
            {
                OnViewClick?.Invoke(_model);
            };
        }
    }
}
