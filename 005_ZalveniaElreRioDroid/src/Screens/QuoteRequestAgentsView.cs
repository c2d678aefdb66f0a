/*
 * Builds a vertical form with three stacked children: an agent-selection section, a multi-line
 * notes box, and an OK button, added in that order by Initialize. Agent data flows through a
 * SelectionAgentViewAdapter that is created lazily on the first Agents assignment. Selected agent
 * IDs set before that point are buffered in _selectedAgentIds and handed to the adapter once it
 * exists, so callers may set Agents and SelectedAgentIds in either order. The OK button only
 * raises OnOkButtonClicked, and the handler then reads AdditionNote and SelectedAgentIds itself.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dorveza.Droid.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest.SelectionView;
using static Android.Widget.LinearLayout;
using EditText = Android.Widget.EditText;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class QuoteRequestAgentsView : LinearLayout
    {
        private Button _okButton;
        private SectionView _agentSectionView;
        private SectionView _noteSectionView;
        private EditText _noteView;
        private SelectionAgentView _agentView;
        private SelectionAgentViewAdapter _adapter;

        private IEnumerable<Agent> _agents;
        /// <summary>
        /// Holds the selection while no adapter exists, and keeps the last value read or written so
        /// it can be reapplied when Agents is replaced.
        /// </summary>
        private IEnumerable<string> _selectedAgentIds;

        /// <summary>
        /// Optional callback; if it is null, clicking OK does nothing.
        /// </summary>
        public Action OnOkButtonClicked { get; set; }

        /// <summary>
        /// Reads and writes the note text box directly, which exists from construction on, so this
        /// is usable at any time.
        /// </summary>
        public string AdditionNote
        {
            get { return _noteView.Text; }
            set { _noteView.Text = value; }
        }

        public IEnumerable<Agent> Agents
        {
            get
            {
                return _agents;
            }
            set
            {
                _agents = value;

                // The adapter is created on the first assignment only and then attached to the
                // agent list; later assignments reuse it and just swap its items.
                if (_adapter == null)
                {

                    _adapter = new SelectionAgentViewAdapter
                    {
                        Items = value
                    };

                    _agentView.SetAdapter(_adapter);
                }
                else
                {
                    _adapter.Items = value;
                    // Tells the list to redraw with the new items, since the adapter instance is
                    // the same.
                    _adapter.NotifyDataSetChanged();

                }

                // Reapplies the buffered selection. For example, if SelectedAgentIds was set to
                // ["a","b"] before any Agents, the new adapter receives them here. When nothing
                // was buffered, the adapter keeps whatever selection it already has.
                if (_selectedAgentIds != null)
                {
                    _adapter.SelectedAgentUserIds = _selectedAgentIds;
                }
            }
        }

        public IEnumerable<string> SelectedAgentIds
        {
            // This reads from the adapter once Agents is assigned, else returns the buffered value
            // (empty if none). It caches the result so a later Agents assignment keeps the same selection.
            get
            {
                if (_adapter != null)
                {
                    _selectedAgentIds = _adapter.SelectedAgentUserIds;
                }
                return _selectedAgentIds ?? new List<string>();
            }
            set
            {
                // Before Agents is first assigned, the value is only buffered and is applied later
                // in the Agents setter.
                if(_adapter != null)
                {
                    _adapter.SelectedAgentUserIds = value;
                }

                _selectedAgentIds = value;
            }
        }

        public QuoteRequestAgentsView(Context context) : base(context)
        {
            Initialize();
        }

        public QuoteRequestAgentsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            // The call order below fixes the on-screen order, from top to bottom.
            Orientation = Orientation.Vertical;

            AddAgentSection();

            AddNoteSection();

            AddOKButton();

        }

        private void AddNoteSection()
        {
            _noteView = new AppCompatEditText(Context);
            _noteView.WithMultipleLineDescriptionStyle();
            _noteView.FocusableInTouchMode = true;

            // A fixed height of 100 dp, converted to pixels, gives the multi-line box a stable
            // size.
            var height = (int)(UnitConverter.ConvertDpToPx(Context, 100));

            _noteView.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, height);
            _noteSectionView = new SectionView(Context)
            {
                Title = AppResources.AdditionNotes,
                ContentView = _noteView
            };

            // The section header's right button is not used for notes, so it is removed from the
            // layout.
            _noteSectionView.RightButton.Visibility = ViewStates.Gone;

            var sectionViewLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            _noteSectionView.LayoutParameters = sectionViewLayoutParams;

            AddView(_noteSectionView);
        }

        private void AddAgentSection()
        {
            LinearLayout.LayoutParams sectionViewLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            _agentView = new SelectionAgentView(Context);
            _agentSectionView = new SectionView(Context)
            {
                Title = AppResources.SendToAgents,
                ContentView = _agentView
            };

            _agentSectionView.LayoutParameters = sectionViewLayoutParams;

            // The agent section's header button is hidden as well.
            _agentSectionView.RightButton.Visibility = ViewStates.Gone;

            AddView(_agentSectionView);
        }

        private void AddOKButton()
        {
            _okButton = new Button(Context);
            _okButton.Text = AppResources.ButtonOK;
            _okButton.SetAllCaps(false);

            // This single 10 dp value is used for all four margins of the button.
            int okButtonTop = (int)(UnitConverter.ConvertDpToPx(Android.App.Application.Context, 10));

            _okButton.SetBackgroundResource(Resource.Color.selection_ok_button_background_color);
            _okButton.SetTextColor(Color.White);
            _okButton.SetTextSize(ComplexUnitType.Sp, 17f);
            _okButton.Typeface = TypefaceManager.Instance.GetFont(Android.App.Application.Context, "Fonts/OpenSans-Regular.ttf");

            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            layoutParams.SetMargins(okButtonTop, okButtonTop, okButtonTop, okButtonTop);
            _okButton.LayoutParameters = layoutParams;

            _okButton.Click += (s, e) =>
            {
                // The null-conditional call makes a click harmless when no callback is assigned.
                OnOkButtonClicked?.Invoke();
            };

            AddView(_okButton);

        }

        public void HideNotes()
        {
            // Gone removes the notes section from the layout entirely, but AdditionNote can still
            // read or set its text.
            _noteSectionView.Visibility = ViewStates.Gone;
        }
    }
}
