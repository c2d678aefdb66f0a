/*
 * An edit text that reformats its own content into a currency string while the user types. It
 * registers itself as its own text watcher. On each change it strips every non-digit, rebuilds the
 * text as a prefix plus a grouped number, and stores the result. With Decimals on, the digits are
 * read as hundredths, so typing fills the number from the right. The GetClean methods reverse the
 * formatting using the same digits-only rule.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Java.Text;
using Java.Util;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Zalvenia.ElreRio.Droid.Views.InputFields
{
    public class CurrencyInputText : AppCompatEditText, ITextWatcher
    {
        /// <summary>
        /// When true, a dot follows the currency code in the prefix.
        /// </summary>
        public bool Delimiter;
        /// <summary>
        /// Last text this view wrote itself; a change whose text equals it is not reformatted.
        /// </summary>
        private string current = "";
        public string Currency = "SGD";
        /// <summary>
        /// Replaces the comma grouping only when Decimals is off.
        /// </summary>
        public string Separator = ",";
        /// <summary>
        /// When true, a space separates the prefix from the number.
        /// </summary>
        public bool Spacing = true;
        public bool Decimals = true;

        public CurrencyInputText(Context context) : base(context)
        {
            init();
        }

        public CurrencyInputText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            init();
        }

        public CurrencyInputText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            init();
        }

        protected CurrencyInputText(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void init()
        {
            // Subscribes the view to its own text changes; the JNI-handle constructor skips init,
            // so a view created that way does not reformat.
            AddTextChangedListener(this);
        }
        public double GetCleanDoubleValue()
        {
            // Matches any single non-digit, so the prefix, grouping separators and decimal point
            // are all removed.
            Regex regex = new Regex("[\\D]");

            double value = 0.0;

            if (Decimals)
            {
                // The digits are cents, converted to units: "SGD 12.34" gives 12.34, and text with
                // no digits gives 0.
                System.Double.TryParse(regex.Replace(Text, ""), out value);
                value /= 100;
            }
            else
            {
                // Without decimals the digits are the whole value: "SGD 1,234" gives 1234, and
                // text with no digits gives 0.
                string clearValue = regex.Replace(Text, "");
                System.Double.TryParse(clearValue, out value);
            }

            return value;
        }

        public int GetCleanIntValue()
        {
            int value = 0;

            Regex regex = new Regex("[\\D]");

            if (Decimals)
            {
                // The units of GetCleanDoubleValue, rounded: "SGD 12.34" gives 12.
                value = (int)System.Math.Round(GetCleanDoubleValue());
            }
            else
            {
                // A digit string beyond int range fails TryParse and leaves 0.
                string clearValue = regex.Replace(Text, "");
                System.Int32.TryParse(clearValue, out value);
            }

            return value;
        }

        public void SetDecimals(bool value)
        {
            Decimals = value;
        }

        public void SetCurrency(string currencySymbol)
        {
            Currency = currencySymbol;
        }

        public void SetSpacing(bool value)
        {
            Spacing = value;
        }

        public void SetDelimiter(bool value)
        {
            Delimiter = value;
        }

        public void setSeparator(string value)
        {
            Separator = value;
        }

        void ITextWatcher.AfterTextChanged(IEditable s)
        {
        }

        void ITextWatcher.BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
        }

        void ITextWatcher.OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            Regex regex = new Regex("[\\D]");

            // Skips a change whose text equals the last text this view wrote.
            if (!s.ToString().Equals(current))
            {
                // The listener is detached while Text is set and reattached at the end, even when
                // the text has no digits or parsing fails.
                RemoveTextChangedListener(this);

                string cleanString = regex.Replace(Text, "");

                // Text with no digits at all is left exactly as typed.
                if (cleanString.Length != 0)
                {
                    try
                    {
                        string prefix = "";
                        if (Spacing)
                        {
                            // With Currency "SGD", Spacing on gives "SGD. " when Delimiter is on
                            // and "SGD " when it is off.
                            prefix = Currency + (Delimiter ? ". " : " ");
                        }
                        else
                        {
                            prefix = Currency + (Delimiter ? "." : "");
                        }
                        string formattedValue;
                        if (Decimals)
                        {
                            // Digits are hundredths: typing 1, 2, 3, 4 gives "1234", which becomes
                            // 12.34 and is shown as "12.34"; "123456" is shown as "1,234.56".
                            double parsed = System.Double.Parse(cleanString) / 100;
                            string formatted = parsed.ToString("N2", CultureInfo.CreateSpecificCulture("en-US"));

                            formattedValue = prefix + formatted;
                        }
                        else
                        {
                            // Digits beyond int range throw OverflowException, which is caught
                            // below, leaving the text unformatted.
                            int parsed = int.Parse(cleanString);
                            NumberFormat format = NumberFormat.GetNumberInstance(Locale.Us);
                            string formatted = format.Format(parsed);
                            formattedValue = prefix + formatted;
                        }
                        
                        current = formattedValue;

                        // With Separator "." and Decimals off, "1,234" is shown as "1.234";
                        // decimal text keeps its commas.
                        if (!Separator.Equals(",") && !Decimals)
                        {
                            Text = formattedValue.Replace(",", Separator);
                        }
                        else
                        {
                            Text = formattedValue;
                        }

                        // Moves the cursor to the end so that further digits are appended after
                        // the formatted number.
                        SetSelection(formattedValue.Length);
                    }
                    catch (Java.Lang.NumberFormatException)
                    {
                    }
                    catch (System.OverflowException)
                    {
                    }
                }

                AddTextChangedListener(this);
            }
        }
    }
}
