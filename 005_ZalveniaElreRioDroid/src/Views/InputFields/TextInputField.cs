using System;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Widget;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
    /// <summary>
    /// Text field that checks itself: a required field must not be empty, and a non-empty value
    /// must match ValidationPattern when one is set.
    /// </summary>
    public class TextInputField : InputField<EditText>
    {
        public bool IsRequire { get; set; }

        public string ValidationPattern { get; set; }

        public string Value
        {
            get => InputView.Text;
            set => InputView.Text = value;
        }

        public InputTypes InputType
        {
            get => InputView.InputType;
            set => InputView.InputType = value;
        }

        public int Lines
        {
            set => InputView.SetLines(value);
        }

        public event EventHandler<TextChangedEventArgs> TextChanged
        {
            add => InputView.TextChanged += value;
            remove => InputView.TextChanged -= value;
        }

        /// <summary>
        /// Runs the checks each time it is read and shows the warning icon, and for an empty
        /// required field the error text, when they fail.
        /// </summary>
        public bool IsConditionSuccess
        {
            get
            {
                var value = Value;
                var success = true;
                if (string.IsNullOrEmpty(value))
                {
                    if (IsRequire)
                    {
                        ErrorTextView.Text = string.Format(AppResources.RequiredErrorTemplate, Title);
                        success = false;
                    }
                }
                else if (!string.IsNullOrEmpty(ValidationPattern) && !Regex.IsMatch(value, ValidationPattern))
                {
                    success = false;
                }

                UpdateWarningIconVisible(!success);
                return success;
            }
        }

        public TextInputField(Context context) : base(context)
        {
        }

        public TextInputField(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextInputField(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public void SetSingleLine(bool singleLine)
        {
            InputView.SetSingleLine(singleLine);
        }

        protected override EditText GetInputView(Context context)
        {
            return new AppCompatEditText(context);
        }
    }
}
