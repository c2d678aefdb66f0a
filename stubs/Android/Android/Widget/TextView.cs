// Stands in for android.widget.TextView: keeps its text and hint (android:text and android:hint of
// its layout element, references resolved) and its text settings, and tells its watchers when the
// text changes.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        private string _text = string.Empty;
        private Java.Lang.ICharSequence _formatted;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            // Only text and hint are read from the layout; Android also applies attributes such as
            // textSize, textColor and inputType, which here keep their defaults.
            if (attrs is XmlAttributeSet set)
            {
                _text = set.Resolved("android:text") ?? string.Empty;
                Hint = set.Resolved("android:hint");
            }
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The drawables shown left, above, right and below the text.
        /// </summary>
        public Android.Graphics.Drawables.Drawable[] CompoundDrawables { get; private set; } = new Android.Graphics.Drawables.Drawable[4];

        /// <summary>
        /// Bounds are not set here, while Android gives each non-null drawable its intrinsic width
        /// and height as bounds.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Android.Graphics.Drawables.Drawable left, Android.Graphics.Drawables.Drawable top, Android.Graphics.Drawables.Drawable right, Android.Graphics.Drawables.Drawable bottom)
        {
            CompoundDrawables = new[] { left, top, right, bottom };
        }

        /// <summary>
        /// Setting it tells the watchers before, as and after the change, and the text events.
        /// </summary>
        public string Text
        {
            get => _text;
            set
            {
                var old = _text;
                var text = value ?? string.Empty;
                var before = new Java.Lang.String(old);
                Array.ForEach(_watchers.ToArray(), w => w.BeforeTextChanged(before, 0, old.Length, text.Length));
                _text = text;
                _formatted = null;
                var now = new SpannableStringBuilder(text);
                Array.ForEach(_watchers.ToArray(), w => w.OnTextChanged(now, 0, old.Length, text.Length));
                TextChanged?.Invoke(this, new TextChangedEventArgs(_text, 0, old.Length, _text.Length));
                Array.ForEach(_watchers.ToArray(), w => w.AfterTextChanged(now));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(now));
            }
        }

        /// <summary>
        /// The text with its spans; the plain Text follows it.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? new Java.Lang.String(_text);
            set
            {
                Text = value?.ToString();
                _formatted = value;
            }
        }

        public string Hint { get; set; }

        public string Error { get; set; }

        public Color CurrentTextColor { get; private set; } = Color.Black;

        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; set; }

        public TypefaceStyle TypefaceStyle { get; private set; }

        public PaintFlags PaintFlags { get; set; }

        public InputTypes InputType { get; set; }

        public ImeAction ImeOptions { get; set; }

        public GravityFlags Gravity { get; set; }

        public int MaxLines { get; private set; } = int.MaxValue;

        public bool AllCaps { get; private set; }

        public int SelectionStart { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);

        public void RemoveTextChangedListener(ITextWatcher watcher) => _watchers.Remove(watcher);

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// TextSize keeps scaled pixels here: 16dp on a screen with density 2 and font scale 1
        /// gives 32 / 2 = 16, where Android's TextSize would read 32 pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) => TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics) / Resources.DisplayMetrics.ScaledDensity;

        public void SetTypeface(Typeface tf) => Typeface = tf;

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;

        /// <summary>
        /// Only the maximum is set; Android's SetLines fixes the minimum line count too.
        /// </summary>
        public void SetLines(int lines) => MaxLines = lines;

        /// <summary>
        /// Only MaxLines changes here; Android also sets horizontal scrolling and the input type's
        /// multi-line flag.
        /// </summary>
        public void SetSingleLine(bool singleLine) => MaxLines = singleLine ? 1 : int.MaxValue;

        public void SetAllCaps(bool allCaps) => AllCaps = allCaps;

        public void SetRawInputType(InputTypes type) => InputType = type;

        public void SetSelection(int index)
        {
            if (index < 0 || index > _text.Length)
            {
                throw new Java.Lang.IndexOutOfBoundsException("setSpan (" + index + " ... " + index + ") ends beyond length " + _text.Length);
            }

            SelectionStart = index;
        }

        /// <summary>
        /// What the keyboard's action key does: tells EditorAction; false when no one handled it.
        /// </summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            var args = new EditorActionEventArgs(true, actionCode);
            EditorAction?.Invoke(this, args);
            return EditorAction != null && args.Handled;
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }
        }
    }
}
