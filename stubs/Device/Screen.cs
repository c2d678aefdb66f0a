// Shows the stand-in device's screen as text: the top activity's window, then each dialog over
// it, one shown view a line, indented by depth: class, #id name, then its text or state (a date
// picker's date, a seek bar's progress of its max; an open drop-down's rows below its field).
// Views that a later opaque sibling covers in a frame are not shown, as Android draws it over them.
// Layout groups with no id add no line of their own.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.View;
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
        /// The shown views of the tree, in the order the screen lists them.
        /// </summary>
        public static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                yield break;
            }

            yield return view;
            for (var i = 0; i < ((view as ViewGroup)?.ChildCount ?? 0); i++)
            {
                foreach (var child in OnScreen(view, i) ? Shown(((ViewGroup)view).GetChildAt(i)) : Enumerable.Empty<View>())
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// The name the screen lists the view by: its id name, else its class name; null for a
        /// layout group with no id, which has no line.
        /// </summary>
        public static string Name(View view)
        {
            return IdName(view) ?? (view is ViewGroup && !(view is Spinner || view is DatePicker) ? null : view.GetType().Name);
        }

        /// <summary>
        /// A row of a list or drop-down, by the text it shows.
        /// </summary>
        public static string Row(int position, View row)
        {
            return "[" + position + "] \"" + Shown(row).OfType<TextView>().FirstOrDefault()?.Text + "\"";
        }

        private void Print(View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
            {
                return;
            }

            var group = view as ViewGroup;
            if (Name(view) != null)
            {
                _output.WriteLine(new string(' ', depth * 2) + Describe(view));
                depth++;
            }

            if (view is AutoCompleteTextView field && field.IsPopupShowing)
            {
                for (var i = 0; i < field.Adapter.Count; i++)
                {
                    _output.WriteLine(new string(' ', depth * 2) + Row(i, field.Adapter.GetView(i, null, null)));
                }
            }

            for (var i = 0; i < (group?.ChildCount ?? 0); i++)
            {
                if (!OnScreen(view, i))
                {
                    continue;
                }

                if (view is RecyclerView)
                {
                    _output.WriteLine(new string(' ', depth * 2) + "[" + i + "]");
                }

                Print(group.GetChildAt(i), view is RecyclerView ? depth + 1 : depth);
            }
        }

        /// <summary>
        /// The group's child is on the screen: of a pager's pages, only the current one is; in a
        /// frame, none that a later shown sibling matching the frame with an opaque colour covers.
        /// </summary>
        private static bool OnScreen(View group, int child) => group is ViewPager pager ? pager.IsCurrentPage(pager.GetChildAt(child))
            : !(group is FrameLayout frame) || !Enumerable.Range(child + 1, frame.ChildCount - child - 1).Select(frame.GetChildAt).Any(Covers);

        private static bool Covers(View view) => view.Visibility == ViewStates.Visible && view.Background is ColorDrawable colour && colour.Color.A == 255
            && view.LayoutParameters?.Width == ViewGroup.LayoutParams.MatchParent && view.LayoutParameters.Height == ViewGroup.LayoutParams.MatchParent;

        private static string Describe(View view)
        {
            var name = IdName(view);
            var text = view.GetType().Name + (name == null ? string.Empty : " #" + name);
            if (view is DatePicker picker)
            {
                text += " " + picker.Year.ToString("D4") + "-" + (picker.Month + 1).ToString("D2") + "-" + picker.DayOfMonth.ToString("D2");
            }

            if (view is SeekBar bar)
            {
                text += " " + bar.Progress + "/" + bar.Max;
            }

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
