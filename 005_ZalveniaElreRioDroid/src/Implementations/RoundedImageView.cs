/*
 * Image view that paints its drawable as a rounded rectangle by converting it to a bitmap and
 * drawing that through a BitmapShader. Each image setter calls InitializeBitmap, which extracts or
 * renders the bitmap and recomputes the shader matrix; size and padding changes call
 * UpdateDimensions, which recomputes the target rectangle and corner radius and then the matrix.
 * These paths only set flags and invalidate: OnDraw builds a new shader when _rebuildShader is set
 * and repaints the drawable into the bitmap when _drawableDirty is set. Only CenterCrop scaling is
 * accepted, matching the crop the matrix applies.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;


namespace Zalvenia.ElreRio.Droid.Implementations
{
    public class RoundedImageView : ImageView
    {
        /// <summary>
        /// Bitmap form of the current drawable; null when there is no drawable or it could not be
        /// rendered, and then OnDraw paints nothing.
        /// </summary>
        private Bitmap _bitmap;
        /// <summary>
        /// Canvas over _bitmap, present only when that bitmap is mutable, so the drawable can be
        /// repainted into it; null otherwise.
        /// </summary>
        private Canvas _bitmapCanvas;
        /// <summary>
        /// Corner radius in pixels, set to 50 dp in UpdateDimensions.
        /// </summary>
        private float _drawableRadius;
        /// <summary>
        /// Set by Initialize; image setters that run before it is set only capture the bitmap and
        /// skip the matrix work.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Set whenever the matrix changes; OnDraw consumes it to create a new shader.
        /// </summary>
        private bool _rebuildShader;
        /// <summary>
        /// Set by InvalidateDrawable; OnDraw consumes it to repaint the drawable into _bitmap.
        /// </summary>
        private bool _drawableDirty;
        /// <summary>
        /// Target rectangle, starting at 0,0 with the view size minus padding.
        /// </summary>
        private readonly RectF _drawableRect = new RectF();
        private readonly Matrix _shaderMatrix = new Matrix();
        private readonly Paint _bitmapPaint = new Paint();

        public RoundedImageView(Context context) : base(context)
        {
            Initialize();
        }

        public RoundedImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public RoundedImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        protected RoundedImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
            _initialized = true;

            _bitmapPaint.AntiAlias = true;
            _bitmapPaint.Dither = true;
            _bitmapPaint.FilterBitmap = true;
            // Opaque paint, with anti-aliasing and bitmap filtering to smooth the curved edges and
            // the scaled image.
            _bitmapPaint.Alpha = 255;
        }

        public override void SetScaleType(ScaleType scaleType)
        {
// Any other scale type throws, because UpdateShaderMatrix always applies a center-crop transform.
if (scaleType != ScaleType.CenterCrop)
            {
                throw new IllegalArgumentException(
                    $"ScaleType {scaleType} not supported."
                );
            }
            base.SetScaleType(scaleType);
}

        public override void SetAdjustViewBounds(bool adjustViewBounds)
        {
            // Only false reaches the base; asking to adjust the bounds to the image throws.
            if (adjustViewBounds)
            {
throw new IllegalArgumentException(
                    "adjustViewBounds not supported."
                );
            }
            base.SetAdjustViewBounds(adjustViewBounds);
        }

        protected override void OnDraw(Canvas canvas)
        {
            if (_bitmap == null)
            {
                return;
            }

            if (_drawableDirty && _bitmapCanvas != null)
            {
                _drawableDirty = false;
                // Repaints the drawable at bitmap size into the bitmap the shader samples, so a
                // changed drawable shows up; with no canvas (an immutable bitmap) the change is
                // not drawn.
                Drawable.SetBounds(0, 0, _bitmapCanvas.Width, _bitmapCanvas.Height);
                Drawable.Draw(_bitmapCanvas);
            }

            if (_rebuildShader)
            {
                _rebuildShader = false;
                // Clamp repeats edge pixels wherever the matrix would leave the rectangle
                // uncovered.
                var bitmapShader = new BitmapShader(_bitmap, Shader.TileMode.Clamp, Shader.TileMode.Clamp);
                bitmapShader.SetLocalMatrix(_shaderMatrix);
                _bitmapPaint.SetShader(bitmapShader);
            }

            // Only this rounded rectangle is painted; padding shrinks it, but it still starts at
            // the view's top-left corner.
            canvas.DrawRoundRect(_drawableRect, _drawableRadius, _drawableRadius, _bitmapPaint);
}

        public override void InvalidateDrawable(Drawable drawable)
        {
            // Only flags the change and schedules a redraw; the repaint into _bitmap happens in
            // OnDraw.
            _drawableDirty = true;
            Invalidate();
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            // The rectangle depends on width, height and padding, so every change to them
            // recomputes the rectangle, radius and matrix.
            UpdateDimensions();
            Invalidate();
        }

        public override void SetPadding(int left, int top, int right, int bottom)
        {
            base.SetPadding(left, top, right, bottom);
            UpdateDimensions();
            Invalidate();
        }

        public override void SetPaddingRelative(int start, int top, int end, int bottom)
        {
            base.SetPaddingRelative(start, top, end, bottom);
            UpdateDimensions();
            Invalidate();
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            // The base stores the new drawable first, so InitializeBitmap reads it back through
            // Drawable.
            base.SetImageBitmap(bm);
            InitializeBitmap();
            Invalidate();
        }

        public override void SetImageDrawable(Drawable drawable)
        {
            base.SetImageDrawable(drawable);
            InitializeBitmap();
            Invalidate();
        }

        public override void SetImageResource(int resId)
        {
            base.SetImageResource(resId);
            InitializeBitmap();
            Invalidate();
        }

        public override void SetImageURI(Android.Net.Uri uri)
        {
            base.SetImageURI(uri);
            InitializeBitmap();
            Invalidate();
        }

        private Bitmap GetBitmapFromDrawable(Drawable drawable)
        {
            if (drawable == null)
            {
                return null;
            }

            // The drawable's own bitmap is used directly, so its mutability decides whether
            // _bitmapCanvas exists.
            if (drawable is BitmapDrawable)
            {
                return ((BitmapDrawable)drawable).Bitmap;
            }

            try
            {
                // A ColorDrawable has no intrinsic size (it reports -1), so a 2x2 bitmap holds its
                // solid colour; other drawables are rendered at their intrinsic size into a new
                // mutable bitmap.
                Bitmap bitmap = drawable is ColorDrawable ?
                    Bitmap.CreateBitmap(2, 2, Bitmap.Config.Argb8888) :
                    Bitmap.CreateBitmap(drawable.IntrinsicWidth, drawable.IntrinsicHeight, Bitmap.Config.Argb8888);

                Canvas canvas = new Canvas(bitmap);
                drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
                drawable.Draw(canvas);

                return bitmap;
            }
            catch (System.Exception ex)
            {
                // CreateBitmap throws for non-positive sizes, such as an intrinsic size of -1,
                // which ends here with a null bitmap.
                Console.WriteLine(ex.StackTrace);
                return null;
            }
        }

        private void InitializeBitmap()
        {
            _bitmap = GetBitmapFromDrawable(Drawable);

            _bitmapCanvas = _bitmap != null && _bitmap.IsMutable ?
                new Canvas(_bitmap) :
                null;

            if (!_initialized)
            {
                return;
            }

            if (_bitmap != null)
            {
                UpdateShaderMatrix();
            }
            else
            {
                // With _bitmap null, OnDraw returns early, so the cleared shader is never used.
                _bitmapPaint.SetShader(null);
            }
        }

        private void UpdateDimensions()
        {
            _drawableRect.Set(CalculateBounds());
            // 50 dp converted to pixels and truncated, e.g. 150 px at density 3.0; a radius of
            // half the shorter side or more gives fully rounded ends.
            _drawableRadius = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, Context.Resources.DisplayMetrics);
            UpdateShaderMatrix();
        }

        private RectF CalculateBounds()
        {
            // E.g. a 300x200 view with 10 px padding on every side gives a 280x180 rectangle.
            var availableWidth = Width - PaddingLeft - PaddingRight;
            var availableHeight = Height - PaddingTop - PaddingBottom;

            return new RectF(0, 0, availableWidth, availableHeight);
        }

        private void UpdateShaderMatrix()
        {
            if (_bitmap == null)
            {
                return;
            }

            float scale;
            float dx = 0;
            float dy = 0;

            _shaderMatrix.Set(null);

            int bitmapHeight = _bitmap.Height;
            int bitmapWidth = _bitmap.Width;

            // Compares aspect ratios by cross-multiplying: a relatively wider bitmap is scaled to
            // fill the height and centred across, otherwise it fills the width and is centred
            // vertically.
            if (bitmapWidth * _drawableRect.Height() > _drawableRect.Width() * bitmapHeight)
            {
                scale = _drawableRect.Height() / (float)bitmapHeight;
                // E.g. bitmap 400x200 into 280x180: 72000 > 56000, so scale = 180/200 = 0.9,
                // scaled width 360, dx = (280 - 360) * 0.5 = -40, cropping 40 px on each side.
                dx = (_drawableRect.Width() - bitmapWidth * scale) * 0.5f;
            }
            else
            {
                scale = _drawableRect.Width() / (float)bitmapWidth;
                dy = (_drawableRect.Height() - bitmapHeight * scale) * 0.5f;
            }

            _shaderMatrix.SetScale(scale, scale);
            // Adding 0.5 before the cast rounds positive offsets; the cast truncates towards zero,
            // so dx = -40 becomes (int)(-39.5) = -39.
            _shaderMatrix.PostTranslate((int)(dx + 0.5f) + _drawableRect.Left, (int)(dy + 0.5f) + _drawableRect.Top);

            // The next OnDraw builds a fresh shader with this matrix.
            _rebuildShader = true;
}

        public override bool OnTouchEvent(MotionEvent e)
        {
            // inTouchableArea returns true for every point, so every touch reaches the base
            // handling.
            return inTouchableArea(e.GetX(), e.GetY()) && base.OnTouchEvent(e);
        }

        private bool inTouchableArea(float x, float y)
        {
            return true;
        }

        /// <summary>
        /// Outline provider that rounds the given rectangle out to whole pixels and uses half its
        /// width as the corner radius.
        /// </summary>
        private class ImageViewOutlineProvider : ViewOutlineProvider
        {
            private readonly RectF _borderRect;

            public ImageViewOutlineProvider(RectF borderRect)
            {
                _borderRect = borderRect;
            }

            public override void GetOutline(View view, Outline outline)
            {
                var rect = new Rect();
                _borderRect.RoundOut(rect);
                // E.g. a 280-wide rectangle gets radius 140, a pill or circle shape.
                outline.SetRoundRect(rect, rect.Width() / 2f);
            }
        }
    }
}
