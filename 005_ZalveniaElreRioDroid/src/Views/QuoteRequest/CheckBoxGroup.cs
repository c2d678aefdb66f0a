/*
 * Shows a vertical list of item views built by an adapter, keeps their selection consistent in
 * single-choice or multiple-choice mode, and writes each item's state into a question's JSON
 * answer array. Setting Adapter runs ReloadData, which disposes the old items, asks the adapter
 * for each view, hooks its click and applies its starting state. SelectItem and DeselectItem
 * report every state change to the adapter's Checked and Unchecked hooks with the item's position.
 * Clicks go through ToggleItemSelection, which also raises OnItemSelected and OnItemDeselected.
 * GetAnswers relies on _items keeping adapter order, so answer element i always maps to item i.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Droid.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalvenia.ElreRio.Droid.Views.QuoteRequest
{
    public class CheckBoxGroup : LinearLayout, IQuestionView
    {
        private List<CheckBoxGroupItem> _items = new List<CheckBoxGroupItem>();
        private readonly Context _context;
        private CheckBoxGroupAdapter _adapter;

        /// <summary>
        /// Both events carry the item's index in _items. They fire on clicks and also once per item
        /// during ReloadData, so handlers attached before Adapter is set also receive the starting
        /// state.
        /// </summary>
        public event EventHandler<int> OnItemSelected;

        public event EventHandler<int> OnItemDeselected;

        /// <summary>
        /// Read on every reload and every click. Set it before Adapter, because in single-choice
        /// mode a reload throws unless exactly one item starts selected.
        /// </summary>
        public bool IsMultipleSelection { get; set; }

        public string QuestionId { get; set; }

        public CheckBoxGroup(Context context) : base(context)
        {
            _context = context;
            Initialize();
        }

        public CheckBoxGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _context = context;
            Initialize();
        }

        /// <summary>
        /// Any assignment, even of the same adapter, rebuilds every item view.
        /// </summary>
        public CheckBoxGroupAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                ReloadData();
            }
        }

        private void Initialize()
        {
            Orientation = Orientation.Vertical;
        }

        /// <summary>
        /// AnswerJson must hold a JSON array with one element per item, in adapter order. Element i
        /// is passed to item i's UpdateAnswer, and the array is written back as compact JSON onto
        /// the same QA. Example with the base UpdateAnswer and only the second of two items
        /// selected: [{},{}] becomes [{"IsChosen":false},{"IsChosen":true}].
        /// </summary>
        public QA GetAnswers(QA question)
        {
            if (string.IsNullOrEmpty(question.AnswerJson)) throw new Exception("AnswerJson is passed to CheckBoxGroup cannot be null or empty!");
            var answerJArray = JArray.Parse(question.AnswerJson);
            // A length mismatch throws before any element is touched, so AnswerJson is left as it
            // was.
            if (answerJArray.Count != _items.Count) throw new Exception("Number of answers must be equal to number of items");
            for (int i = 0; i < answerJArray.Count; i++)
            {
                var jNode = answerJArray[i];
                _items[i].UpdateAnswer(jNode);
            }
            question.AnswerJson = answerJArray.ToString(Formatting.None);
            return question;
        }

        private void ReloadData()
        {
            if (Adapter == null) return;
            // Disposes the views from the previous load so that _items indexes start again at
            // zero.
            Clear();
            for (int i = 0; i < Adapter.Count; i++)
            {
                CheckBoxGroupItem view = Adapter.GetItem(this, i);
                view.Click += OnItemClick;
                // This must come before InitItemsState. SelectItem and DeselectItem look up the
                // position with IndexOf, which gives -1 for an item not yet in _items.
                AddItemView(view);
                InitItemsState(view);
            }
            // In single-choice mode the adapter must hand back exactly one selected item; zero or
            // two throws after all views are already added. Multiple-choice mode accepts any
            // count, including none.
            var numOfSelectedItems = _items.Count(arg => arg.IsSelected);
            if (!IsMultipleSelection && numOfSelectedItems != 1)
            {
                throw new Exception("Please set IsMultipleSelection property to true to support multiple selection");
            }
        }

        private void AddItemView(CheckBoxGroupItem item)
        {
            var lp = new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            item.LayoutParameters = lp;
            AddView(item);
            _items.Add(item);
        }

        /// <summary>
        /// Clicks from senders that are not a CheckBoxGroupItem are ignored.
        /// </summary>
        private void OnItemClick(object sender, EventArgs e)
        {
            if (sender is CheckBoxGroupItem)
            {
                var selectedItem = sender as CheckBoxGroupItem;
                ToggleItemSelection(selectedItem);
            }
        }

        private void ToggleItemSelection(CheckBoxGroupItem item)
        {
            // A click on a selected item never leaves the group empty. Single-choice mode ignores
            // it, and multiple-choice mode refuses to deselect the last one. Example: with A and B
            // selected, a click on A deselects it, and a later click on B is ignored because
            // nothing else is selected.
            if (item.IsSelected)
            {
                if (!IsMultipleSelection)
                {
                    return;
                }

                //only allow deselected if count greater than one
                int selectedCount = _items.Count(arg => arg != item && arg.IsSelected);
                if (selectedCount == 0)
                {
                    return;
                }
            }

            // The flag flips here. SelectItem and DeselectItem below then set the same value
            // again, and their real work is calling the adapter hook.
            item.IsSelected = !item.IsSelected;
            if (item.IsSelected)
            {
                OnItemSelected?.Invoke(this, _items.IndexOf(item));
                SelectItem(item);
                // Every other item gets IsSelected false, OnItemDeselected and the Unchecked hook,
                // whether or not it was selected before.
                if (!IsMultipleSelection)
                {
                    var otherItems = _items.Where(arg => arg != item);
                    for (int i = 0; i < otherItems.Count(); i++)
                    {
                        var otherItem = otherItems.ElementAt(i);
                        otherItem.IsSelected = false;
                        OnItemDeselected?.Invoke(this, _items.IndexOf(otherItem));
                        DeselectItem(otherItem);
                    }
                }
            }
            else
            {
                OnItemDeselected?.Invoke(this, _items.IndexOf(item));
                DeselectItem(item);
            }
        }

        /// <summary>
        /// Unlike a click, this calls the adapter hook before raising the event.
        /// </summary>
        private void InitItemsState(CheckBoxGroupItem item)
        {
            if (item.IsSelected)
            {
                SelectItem(item);
                OnItemSelected?.Invoke(this, _items.IndexOf(item));
            }
            else
            {
                DeselectItem(item);
                OnItemDeselected?.Invoke(this, _items.IndexOf(item));
            }
        }

        private void DeselectItem(CheckBoxGroupItem item)
        {
            var position = _items.IndexOf(item);
            item.IsSelected = false;
            Adapter.Unchecked(item, position);
        }

        private void SelectItem(CheckBoxGroupItem item)
        {
            var position = _items.IndexOf(item);
            item.IsSelected = true;
            Adapter.Checked(item, position);
        }

        /// <summary>
        /// Items are detached and disposed, so a view returned by the adapter cannot be used again
        /// after a reload.
        /// </summary>
        public void Clear()
        {
            foreach (CheckBoxGroupItem item in _items)
            {
                item.RemoveFromParent();
                item.Dispose();
            }

            _items.Clear();
        }

        /// <summary>
        /// Returns null in multiple-choice mode or when there are no items. Otherwise it returns
        /// the first selected item, or null if none is selected.
        /// </summary>
        public CheckBoxGroupItem GetSingleChoiceSelectedItem()
        {
            if (!IsMultipleSelection && _items != null && _items.Count > 0)
            {
                return _items.Find(i => i.IsSelected);
            }
            else
            {
                return null;
            }
        }
    }
}
