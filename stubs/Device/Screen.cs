// Shows the stand-in device's screen as text: the top activity's window, then each dialog over
// it, one shown view a line, indented by depth: class, #id name, then its text or state. Layout
// groups with no id add no line of their own.
using System.IO;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Device
{
    public class Screen
    {
        private readonly TextWriter _output;

        public Screen(TextWriter output)
        {
            _output = output;
        }

        public void Print(ActivityThread thread)
        {
            _output.WriteLine("== " + thread.TopActivity?.GetType().Name + " ==");
            var first = true;
            foreach (var window in thread.Windows)
            {
                if (!first)
                {
                    _output.WriteLine("-- dialog --");
                }

                first = false;
                Print(window, 0);
            }

            _output.WriteLine();
        }

        /// <summary>
        /// The view and all its parents are visible.
        /// </summary>
        public static bool IsShown(View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
            {
                if (v.Visibility != ViewStates.Visible)
                {
                    return false;
                }
            }

            return true;
        }

        private void Print(View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }

            var name = IdName(view);
            var group = view as ViewGroup;
            var line = group != null && name == null ? null : Describe(view, name);
            if (line != null)
            {
                _output.WriteLine(new string(' ', depth * 2) + line);
                depth++;
            }

            for (var i = 0; i < (group?.ChildCount ?? 0); i++)
            {
                if (view is RecyclerView)
                {
                    _output.WriteLine(new string(' ', depth * 2) + "[" + i + "]");
                }

                Print(group.GetChildAt(i), view is RecyclerView ? depth + 1 : depth);
            }
        }

        private static string Describe(View view, string name)
        {
            var text = view.GetType().Name + (name == null ? string.Empty : " #" + name);
            if (view is CompoundButton button)
            {
                text += button.Checked ? " [x]" : " [ ]";
            }

            if (view is TextView textView)
            {
                text += " \"" + textView.Text + "\"";
                if (textView.Text.Length == 0 && !string.IsNullOrEmpty(textView.Hint))
                {
                    text += " (" + textView.Hint + ")";
                }
            }

            if (!view.Enabled)
            {
                text += " (disabled)";
            }

            return text;
        }

        private static string IdName(View view)
        {
            var entry = view.Id == View.NoId ? null : ResourceIdManager.Find(view.Id);
            return entry?.Type == "id" ? entry.Value.Name : null;
        }
    }
}
