/*
 * Supplies CheckBoxGroup with its item views. Count and GetItem are read on each reload. Checked
 * and Unchecked are empty hooks that the group calls with the item's position on every state
 * change, including the starting state. The generic subclass adds a Data property that the base
 * class never reads.
 */
using Android.Content;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public abstract class CheckBoxGroupAdapter<TModel> : CheckBoxGroupAdapter
    {
        public IEnumerable<TModel> Data { get; set; }

        protected CheckBoxGroupAdapter(Context context) : base(context)
        {
        }
    }

    public abstract class CheckBoxGroupAdapter
    {
        public Context Context { get; private set; }

        protected CheckBoxGroupAdapter(Context context)
        {
            Context = context;
        }

        public abstract int Count { get; }

        /// <summary>
        /// Called once for each position from 0 to Count-1 on every reload. Items returned here are
        /// disposed on the next reload.
        /// </summary>
        public abstract CheckBoxGroupItem GetItem(CheckBoxGroup parent, int position);

        public virtual void Checked(CheckBoxGroupItem item, int position)
        {
        }

        public virtual void Unchecked(CheckBoxGroupItem item, int position)
        {
        }
    }
}
