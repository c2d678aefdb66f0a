/*
 * An input field whose input view is a clickable text showing a date; tapping it opens the
 * platform date picker, starting at SelectedDate. Choosing a date stores it and rewrites the text.
 * If OnWarningValidate is set, it then runs to show or hide the warning icon inherited from
 * InputField. MaxDate, when set, caps the dates the picker offers.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Java.Util;
using Zalvenia.ElreRio.Droid.Helper;
using System;

namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
    public class DatePickerInputField : InputField<TextView>
    {
        public string Value
        {
            get
            {
                return _inputView.Text;
            }

            set
            {
                _inputView.Text = value;
            }
        }

        public DateTime SelectedDate
        {
            get
            {
                return _selectedDate;
            }

            set
            {
                _selectedDate = value;

                // Formats as two-digit day, abbreviated month name from the current culture and
                // four-digit year.
                Value = _selectedDate.ToString("dd-MMM-yyyy");

                // Every assignment hides the warning icon; OnDateSet may show it again right
                // afterwards.
                UpdateWarningIconVisible(false);
            }
        }

        public DateTime? MaxDate
        {
            get
            {
                return _maxDate;
            }

            set
            {
                _maxDate = value;
            }
        }

        public Func<DateTime, bool> OnWarningValidate { get; set; }

        private DateTime? _maxDate;
        /// <summary>
        /// Defaults to the time of construction, so the picker first opens on that day.
        /// </summary>
        private DateTime _selectedDate = DateTime.Now;

        public DatePickerInputField(Context context) 
            : base(context)
        {
        }

        public DatePickerInputField(Context context, IAttributeSet attrs) 
            : base(context, attrs)
        {
        }

        public DatePickerInputField(Context context, IAttributeSet attrs, int defStyleAttr) 
            : base(context, attrs, defStyleAttr)
        {
        }

        protected override TextView GetInputView(Context context)
        {
            var inputView = new TextView(context);
            inputView.Clickable = true;
            inputView.SetTextColor(Color.Black);
            // These padding values are in pixels, not dp.
            inputView.SetPadding(0, 20, 0, 20);
            inputView.TextSize = 18f;
            inputView.SetBackgroundResource(Resource.Drawable.border_bottom);
            inputView.SetTypeface(TypefaceManager.Instance.GetFont(context, "Fonts/OpenSans-Regular.ttf"), TypefaceStyle.Normal);
            inputView.Click += (sender, e) =>
            {
                // Java months run from 0 to 11 while DateTime months run from 1 to 12, hence the
                // minus one.
                var picker = new DatePickerDialog(context, OnDateSet, SelectedDate.Year, SelectedDate.Month - 1, SelectedDate.Day);

                if (MaxDate != null)
                {
                    // A new dialog is built on each tap, so a MaxDate change takes effect at the
                    // next tap.
                    picker.DatePicker.MaxDate = DateTimeToLong(MaxDate);
                }

                picker.Show();
            };

            return inputView;
        }

        /// <summary>
        /// Sets only the year, month and day on a Calendar for the current moment, so the hour,
        /// minute and second of the result are those of the call time; returns epoch milliseconds.
        /// </summary>
        private long DateTimeToLong(DateTime? dateTime)
        {
            Calendar calendar = Calendar.Instance;
            calendar.Set(Java.Util.CalendarField.Month, dateTime.Value.Month - 1);
            calendar.Set(Java.Util.CalendarField.DayOfMonth, dateTime.Value.Day);
            calendar.Set(Java.Util.CalendarField.Year, dateTime.Value.Year);

            var date = calendar.Time;
            return date.Time;
        }

        /// <summary>
        /// A false result from OnWarningValidate shows the icon; a true result hides it with
        /// Invisible, which keeps its layout space.
        /// </summary>
        protected virtual void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            SelectedDate = e.Date;

            if (OnWarningValidate != null)
            {
                var isValid = OnWarningValidate(SelectedDate);

                if (isValid)
                {
                    warningIconImageView.Visibility = Android.Views.ViewStates.Invisible;
                }
                else
                {
                    warningIconImageView.Visibility = Android.Views.ViewStates.Visible;
                }
            }
            else
            {
                UpdateWarningIconVisible(false);
            }
        }
    }
}
