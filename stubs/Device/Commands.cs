// The user's input on the stand-in device: taps (dispatched as Android dispatches a touch),
// typing, the keyboard's action key, list rows, picks in spinners, drop-downs and date pickers,
// drags of seek bars, and the back key. A view is named by its id name, by its class name when it
// has no id (as the screen lists it), or by the "text" it shows; a number after the name takes the
// Nth of those (0 the first, counted as the screen lists them, the topmost window first), for
// type, row, pick and drag only when more follows.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Device
{
    public class Commands
    {
        private const string Usage = "commands: show | tap VIEW | type VIEW TEXT | action VIEW | row VIEW N | pick VIEW N | pick VIEW YYYY-MM-DD | drag VIEW N | back | push KEY=VALUE... | quit"
            + "\n  VIEW: ID, Class or \"text\", then a count N for the Nth of them (0 the first)";

        private readonly ActivityThread _thread;

        public Commands(ActivityThread thread)
        {
            _thread = thread;
        }

        /// <summary>
        /// Runs one command line; returns a message for the user, or null.
        /// </summary>
        public string Run(string line)
        {
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case null:
                case "show":
                    return null;
                case "back":
                    _thread.Back();
                    return null;
                case "push" when words.Length == 2:
                    // A push message's data: KEY=VALUE pairs, a value with spaces in double quotes.
                    _thread.Push(Regex.Matches(words[1], "(\\w+)=(\"[^\"]*\"|\\S+)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value.Trim('"')));
                    return null;
            }

            var name = Name(words.Length == 2 ? words[1] : string.Empty, out var rest);
            var first = rest.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var count = 0;
            if (first.Length > 0 && (words[0] == "tap" || words[0] == "action" || first.Length == 2) && int.TryParse(first[0], out count))
            {
                rest = first.Length == 2 ? first[1] : string.Empty;
            }

            rest = rest.Trim();
            View view;
            switch (words[0])
            {
                case "tap" when name != null && rest.Length == 0:
                    return Find(name, count, out view) ?? (view is Spinner spinner ? Rows(spinner) : Tap(view, name));
                case "type" when name != null:
                    return Find(name, count, out view) ?? Input<EditText>(view, name, " takes no text", field => field.Text = rest);
                case "action" when name != null && rest.Length == 0:
                    // The keyboard's action key: the field's IME action, Done where it names none.
                    return Find(name, count, out view) ?? Input<EditText>(view, name, " takes no text", field => field.OnEditorAction(field.ImeOptions == ImeAction.Unspecified ? ImeAction.Done : field.ImeOptions));
                case "drag" when name != null && int.TryParse(rest, out var progress):
                    return Find(name, count, out view) ?? Input<SeekBar>(view, name, " has no seek bar", bar => bar.Drag(progress));
                case "row" when name != null && int.TryParse(rest, out var row):
                    return Find(name, count, out view) ?? Row(view, row);
                case "pick" when name != null && rest.Length > 0 && !rest.Contains(' '):
                    return Find(name, count, out view) ?? Pick(view, name, rest);
                default:
                    return Usage;
            }
        }

        /// <summary>
        /// The view's name at the start of the text: a "quoted text" (quotes kept) or a word; null
        /// when there is none.
        /// </summary>
        private static string Name(string text, out string rest)
        {
            text = text.TrimStart();
            int end;
            if (text.StartsWith('"'))
            {
                end = text.IndexOf('"', 1) + 1;
            }
            else
            {
                end = text.IndexOf(' ');
                end = end < 0 ? text.Length : end;
            }

            rest = text.Substring(end);
            return end == 0 ? null : text.Substring(0, end);
        }

        /// <summary>
        /// Finds the count-th shown view of the name (0 the first); a message when there is none or
        /// it is disabled.
        /// </summary>
        private string Find(string name, int count, out View view)
        {
            var text = name.StartsWith('"') ? name.Substring(1, name.Length - 2) : null;
            view = _thread.Windows.Reverse().SelectMany(Screen.Shown)
                .Where(v => text == null ? Screen.Name(v) == name : v is TextView t && (t.Text == text || t.Text.Length == 0 && t.Hint == text))
                .ElementAtOrDefault(count);
            if (view == null)
            {
                return "no view " + name + (count == 0 ? string.Empty : " " + count) + " on the screen";
            }

            return view.Enabled ? null : name + " is disabled";
        }

        /// <summary>
        /// Hands the view, when of the kind, else the group's first shown one of it, to the input;
        /// a message when there is none or it is disabled.
        /// </summary>
        private static string Input<T>(View view, string name, string none, Action<T> input)
            where T : View
        {
            var target = Screen.Shown(view).OfType<T>().FirstOrDefault();
            if (target == null || !target.Enabled)
            {
                return name + (target == null ? none : " is disabled");
            }

            input(target);
            return null;
        }

        /// <summary>
        /// A finger's tap, dispatched as Android dispatches a touch: the view takes it if it
        /// handles touches, else its nearest enclosing view that does; that view is told of the
        /// finger's lift too, which clicks a clickable one.
        /// </summary>
        private static string Tap(View view, string name)
        {
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (v.DispatchTouchEvent(Touch(MotionEventActions.Down)))
                {
                    v.DispatchTouchEvent(Touch(MotionEventActions.Up));
                    return null;
                }
            }

            return name + " does nothing when tapped";
        }

        private static MotionEvent Touch(MotionEventActions action) => MotionEvent.Obtain(Environment.TickCount64, Environment.TickCount64, action, 0, 0, 0);

        private static string Row(View list, int row)
        {
            if (!(list is RecyclerView recycler))
            {
                return "not a list";
            }

            var item = recycler.GetChildAt(row);
            if (item == null)
            {
                return "the list has " + recycler.ChildCount + " rows";
            }

            return Tap(item, "row " + row);
        }

        /// <summary>
        /// A tap on a spinner opens its list: its rows, for `pick`.
        /// </summary>
        private static string Rows(Spinner spinner)
        {
            var rows = Enumerable.Range(0, spinner.Adapter?.Count ?? 0).Select(i => Screen.Row(i, spinner.Adapter.GetDropDownView(i, null, spinner)));
            return rows.Any() ? string.Join("\n", rows) : "the spinner has no items";
        }

        /// <summary>
        /// Picks row N of a spinner's list or of a field's shown drop-down, or a date picker's date,
        /// through the widget as a user's pick goes.
        /// </summary>
        private static string Pick(View view, string name, string item)
        {
            switch (view)
            {
                case Spinner spinner:
                    return PickRow(spinner.Adapter, name, item, spinner.SetSelection);
                case AutoCompleteTextView field:
                    return PickRow(field.IsPopupShowing ? field.Adapter : null, name, item, position =>
                    {
                        field.ListSelection = position;
                        field.PerformCompletion();
                    });
                case DatePicker picker when DateTime.TryParseExact(item, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date):
                    var last = picker.MaxDate == 0 ? DateTime.MaxValue : DateTimeOffset.FromUnixTimeMilliseconds(picker.MaxDate).LocalDateTime.Date;
                    if (date > last)
                    {
                        return name + " has no date after " + last.ToString("yyyy-MM-dd");
                    }

                    picker.UpdateDate(date.Year, date.Month - 1, date.Day);
                    return null;
                default:
                    return "pick takes a spinner's or a shown drop-down's row N, or a DatePicker's date YYYY-MM-DD";
            }
        }

        private static string PickRow(BaseAdapter adapter, string name, string item, Action<int> pick)
        {
            var rows = adapter?.Count ?? 0;
            if (!int.TryParse(item, out var position) || position < 0 || position >= rows)
            {
                return name + " shows " + rows + " rows to pick";
            }

            pick(position);
            return null;
        }
    }
}
