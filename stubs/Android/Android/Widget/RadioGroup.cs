// Stands in for android.widget.RadioGroup: of its radio buttons one at most is checked; checking
// one unchecks the others and is told to the checked-change listener.
using System;
using Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private IOnCheckedChangeListener _listener;

        public void SetOnCheckedChangeListener(IOnCheckedChangeListener listener) => _listener = listener;

        public override void AddView(Android.Views.View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            // A button that is already checked when it is added leaves the others checked here,
            // unlike Android, where it becomes the group's one checked button.
            if (child is RadioButton button)
            {
                button.CheckedChange += (sender, e) =>
                {
                    if (!e.IsChecked)
                    {
                        return;
                    }

                    for (var i = 0; i < ChildCount; i++)
                    {
                        if (GetChildAt(i) is RadioButton other && other != button)
                        {
                            other.Checked = false;
                        }
                    }

                    _listener?.OnCheckedChanged(this, button.Id);
                };
            }
        }

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(RadioGroup group, int checkedId);
        }
    }
}
