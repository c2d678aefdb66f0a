// Stands in for android.app.DatePickerDialog: a dialog of a date picker with OK
// (android:id/button1), which tells the date-set handler, and Cancel (button2).
using System;
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            var content = (LinearLayout)Window.ContentParent.GetChildAt(0);
            content.AddView(DatePicker);
            // The OK and Cancel labels are fixed English text in this stub, while Android takes
            // its localized android.R.string.ok and cancel.
            var ok = new Button(context) { Text = "OK", Id = Android.Resource.Id.Button1 };
            ok.Click += (sender, e) =>
            {
                callBack?.Invoke(this, new DateSetEventArgs(DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
                Dismiss();
            };
            var cancel = new Button(context) { Text = "Cancel", Id = Android.Resource.Id.Button2 };
            cancel.Click += (sender, e) => Cancel();
            content.AddView(ok);
            content.AddView(cancel);
        }

        public DatePicker DatePicker { get; }

        /// <summary>
        /// These arguments carry no View of the picker, unlike Xamarin's DateSetEventArgs, which
        /// also has one.
        /// </summary>
        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            /// <summary>
            /// Zero-based, as Java's.
            /// </summary>
            public int MonthOfYear { get; }

            public int DayOfMonth { get; }

            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }
}
