// The user's input on the stand-in device: taps, typing, list rows and the back key, each on the
// view found by its id name among the shown windows (the topmost first).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Commands
    {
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
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                case null:
                case "show":
                    return null;
                case "back":
                    _thread.Back();
                    return null;
                case "tap" when words.Length == 2:
                    return Usable(words[1], out var view) ?? (view.PerformClick() ? null : words[1] + " does nothing when tapped");
                case "type" when words.Length >= 2:
                    var message = Usable(words[1], out var field);
                    if (message != null || !(field is TextView textView))
                    {
                        return message ?? words[1] + " takes no text";
                    }

                    textView.Text = words.Length == 3 ? words[2] : string.Empty;
                    return null;
                case "row" when words.Length == 3 && int.TryParse(words[2], out var row):
                    return Usable(words[1], out var list) ?? Row(list, row);
                case "push" when words.Length >= 2:
                    // A push message's data: KEY=VALUE pairs, a value with spaces in double quotes.
                    _thread.Push(Regex.Matches(line, "(\\w+)=(\"[^\"]*\"|\\S+)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value.Trim('"')));
                    return null;
                default:
                    return "commands: show | tap ID | type ID TEXT | row LIST N | back | push KEY=VALUE... | quit";
            }
        }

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

            item.PerformClick();
            return null;
        }

        /// <summary>
        /// Finds the shown, enabled view with the id name; a message when there is none.
        /// </summary>
        private string Usable(string idName, out View view)
        {
            var id = ResourceIdManager.GetId("id", idName);
            view = _thread.Windows.Reverse().Select(w => w.FindViewById(id)).FirstOrDefault(v => v != null && Screen.IsShown(v));
            if (view == null)
            {
                return "no view " + idName + " on the screen";
            }

            return view.Enabled ? null : idName + " is disabled";
        }
    }
}
