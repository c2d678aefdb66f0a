/*
 * Supplies the drop-down suggestions for an auto-complete text box from an observable collection
 * of agents, showing each agent's Name. The adapter subscribes to the collection's change events,
 * so any change to it redraws the drop-down. The nested filter does not narrow anything. It
 * reports its whole agent list for every typed text, so the rows shown are always whatever the
 * collection holds. The filter's result count only decides whether the adapter is told its data
 * changed or became invalid.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dorveza.Core;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Console = System.Console;
using String = System.String;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class CustomAutoCompleteAdapter : BaseAdapter, IFilterable
    {
        Android.Widget.AutoCompleteTextView _textView;
        AgentFilter _filter;
        LayoutInflater _inflater;
        /// <summary>
        /// The collection currently subscribed to; it is kept so the DataSource setter can detach
        /// the handler from it before switching.
        /// </summary>
        INotifyCollectionChanged _notifier;

        List<String> _clubList;
        ObservableCollectionEx<AgentActiveBNPL> _dataSource;

        public List<String> ClubList
        {
            get { return _clubList ?? (_clubList = new List<string>()); }
            // Assigning a list also hands it to the filter, so the filter's result count follows
            // this list.
            set
            {
                _clubList = value;
                if (_filter != null)
                {
                    _filter.AgentList = value;
                }
            }
        }

        public ObservableCollectionEx<AgentActiveBNPL> DataSource
        {
            get { return _dataSource; }
            set
            {
                // Reassigning the same collection returns early; without this the handler would be
                // attached twice and each change would refresh twice.
                if (Equals(_dataSource, value)) return;
                if (_notifier != null)
                {
                    // Detaching from the old collection first stops a replaced collection from
                    // still triggering refreshes.
                    _notifier.CollectionChanged -= HandleCollectionChanged;
                }

                _dataSource = value;

                _notifier = _dataSource;
                if (_notifier != null)
                {
                    _notifier.CollectionChanged += HandleCollectionChanged;
                }

                // Redraws at once so the drop-down reflects the new collection even before it
                // raises any change event.
                NotifyDataSetChanged();
            }
        }

        public CustomAutoCompleteAdapter(Context context, AutoCompleteTextView textView)
        {
            _inflater = LayoutInflater.From(context);
            _filter = new AgentFilter();
            // DataSource is not yet assigned when the constructor runs, so this yields an empty
            // list; the filter's list changes afterwards only through ClubList.
            _filter.AgentList = DataSource?.Count > 0 ? DataSource.Select(e => e.Name != null ? e.Name : "").ToList() : new List<String>();
            _filter.SearchAgentAdapter = this;
            _textView = textView;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TextView view;
            if (convertView == null)
            {
                // The platform's drop-down item layout has a TextView as its root, which is why
                // the cast works; convertView is reused when present to avoid inflating again.
                view = (TextView)_inflater.Inflate(Android.Resource.Layout.SimpleSpinnerDropDownItem, parent, false);
            }
            else
            {
                view = (TextView)convertView;
            }

            // An out-of-range position or a null entry shows an empty row instead of throwing.
            view.Text = (DataSource?.Count > position && DataSource[position] != null ? DataSource[position].Name : String.Empty);
            return view;
        }

        public override int Count
        {
            get { return DataSource.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // The text box turns the chosen item into a string, so returning the agent's name as a
            // Java string puts that name into the field when a row is picked.
            return new Java.Lang.String(DataSource?.Count > position && DataSource[position] != null ? DataSource[position].Name : String.Empty);
        }

        public new Android.Widget.Filter Filter
        {
            get { return _filter; }
        }

        void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }

        private class AgentFilter : Android.Widget.Filter
        {
            CustomAutoCompleteAdapter _searchAgentAdapter;

            List<String> _agentList;

            public CustomAutoCompleteAdapter SearchAgentAdapter
            {
                get { return _searchAgentAdapter; }
                set { _searchAgentAdapter = value; }
            }

            public List<String> AgentList
            {
                get { return _agentList ?? (_agentList = new List<string>()); }
                set { _agentList = value; }
            }

            /// <summary>
            /// Every constraint gets the full list, so typing never hides rows; the actual
            /// narrowing comes from whatever refills the adapter's collection.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                // because we need to see all agents, we do not change list
                FilterResults results = new FilterResults();
                results.Values = AgentList.ToArray();
                results.Count = AgentList.Count;
                return results;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // With, for example, three names in AgentList the count is 3 and the drop-down is
                // refreshed; with an empty list it is invalidated, which tells the text box there
                // is nothing to show.
                if (results != null && results.Count > 0)
                {
                    _searchAgentAdapter.NotifyDataSetChanged();
                }
                else
                {
                    _searchAgentAdapter.NotifyDataSetInvalidated();
                }
            }
        }
    }
}
