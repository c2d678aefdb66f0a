/*
 * Draws a tour overlay on the quotes screen. It paints a translucent black mask over a centred
 * column as wide as the card and leaves one horizontal band clear. OnDraw picks the band from
 * CurrentState, which comes from OverlayView. Each highlight method builds one path from the
 * canvas size, the inherited WidthHeightRatio and two of the offsets below. All band edges are
 * fractions of canvas height, so they scale with the view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.OverlayViews
{
    public class MyQuotesOverlayView : OverlayView
    {
        /// <summary>
        /// Fractions of canvas height, taken in pairs to mark the top and bottom of each clear
        /// band. On a 1290-pixel-tall canvas they come out at 256, 310, 758 and 1190.
        /// </summary>
        private const float MyQuotesSubheaderOffset = 0.19844961f;
        private const float QuoteItemOffset = 0.24031007f;
        private const float PendingQuotesOffset = 0.58759690f;
        private const float TabBarOffset = 0.92248064f;

        public MyQuotesOverlayView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public MyQuotesOverlayView(Context context) : base(context) { }

        public MyQuotesOverlayView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public MyQuotesOverlayView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public MyQuotesOverlayView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                                                                                                                  attrs,
                                                                                                                  defStyleAttr,
                                                                                                                  defStyleRes)
        { }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            // Alpha 204 out of 255 gives a mask about 80% opaque. Fill style paints the inside of
            // the path, not its outline.
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.Color = Color.Argb(204, 0, 0, 0);
            paint.SetStyle(Paint.Style.Fill);

            // Only states 1 to 3 add a mask. Any other state leaves only what the base drawing
            // produced.
            switch (CurrentState)
            {
                case 1:
                    HighlightQuoteSectionSubheader(canvas, paint);
                    break;
                case 2:
                    HighlightQuoteItem(canvas, paint);
                    break;
                case 3:
                    HighlightPendingRequestSection(canvas, paint);
                    break;
            }
        }

        /// <summary>
        /// Leaves the band from MyQuotesSubheaderOffset to QuoteItemOffset clear, which is 256 to
        /// 310 pixels on a 1290-pixel canvas.
        /// </summary>
        private void HighlightQuoteSectionSubheader(Canvas canvas, Paint paint)
        {
            // Card width is derived from height so the column keeps its proportion. The left edge
            // is centred: with Width 720 and a card width of 600, xPos is 60.
            var cardHeightWidth = canvas.Height * WidthHeightRatio;
            var xPos = System.Math.Round((canvas.Width - cardHeightWidth) / 2);

            var highlightMyQuotesSubheaderOffsetYPos = canvas.Height * MyQuotesSubheaderOffset;
            var highlightCommentOffsetYPos = canvas.Height * QuoteItemOffset;
            // The outline traces the top rectangle down to the first offset, then moves down the
            // left edge to the second offset. It then traces the bottom rectangle to the canvas
            // bottom and goes back up the left edge. The left-edge stretch between the offsets is
            // walked down and then up, so it encloses no area. Filling therefore paints two
            // rectangles and leaves the band between them unpainted.
            var path = new Path();
            path.MoveTo((int)xPos, 0);
            path.RLineTo(cardHeightWidth, 0);
            path.RLineTo(0, highlightMyQuotesSubheaderOffsetYPos);
            path.RLineTo(-cardHeightWidth, 0);

            path.LineTo((int)xPos, highlightCommentOffsetYPos);
            path.RLineTo(cardHeightWidth, 0);

            // Casting the right edge to int drops any fraction, so it can end up a pixel off the
            // edge reached by the float RLineTo above.
            path.LineTo((int)(xPos + cardHeightWidth), canvas.Height);
            path.RLineTo(-cardHeightWidth, 0);
            path.LineTo((int)xPos, 0);

            path.Close();
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Same path shape as HighlightQuoteSectionSubheader, with the clear band running from
        /// QuoteItemOffset to PendingQuotesOffset, 310 to 758 on a 1290-pixel canvas.
        /// </summary>
        private void HighlightQuoteItem(Canvas canvas, Paint paint)
        {
            var cardHeightWidth = canvas.Height * WidthHeightRatio;
            var xPos = System.Math.Round((canvas.Width - cardHeightWidth) / 2);

            var highlightQuoteItemOffsetYPos = canvas.Height * QuoteItemOffset;
            var highlightPendingQuotesOffsetYPos = canvas.Height * PendingQuotesOffset;
            var path = new Path();
            path.MoveTo((int)xPos, 0);
            path.RLineTo(cardHeightWidth, 0);
            path.RLineTo(0, highlightQuoteItemOffsetYPos);
            path.RLineTo(-cardHeightWidth, 0);

            path.LineTo((int)xPos, highlightPendingQuotesOffsetYPos);
            path.RLineTo(cardHeightWidth, 0);

            path.LineTo((int)(xPos + cardHeightWidth), canvas.Height);
            path.RLineTo(-cardHeightWidth, 0);
            path.LineTo((int)xPos, 0);

            path.Close();
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// The clear band runs from PendingQuotesOffset to TabBarOffset, 758 to 1190. The strip
        /// from TabBarOffset down to the canvas bottom stays dark.
        /// </summary>
        private void HighlightPendingRequestSection(Canvas canvas, Paint paint)
        {
            var cardHeightWidth = canvas.Height * WidthHeightRatio;
            var xPos = System.Math.Round((canvas.Width - cardHeightWidth) / 2);

            var highlightPendingQuotesOffsetYPos = canvas.Height * PendingQuotesOffset;
            var highlightTabBarOffsetYPos = canvas.Height * TabBarOffset;
            var path = new Path();
            path.MoveTo((int)xPos, 0);
            path.RLineTo(cardHeightWidth, 0);
            path.RLineTo(0, highlightPendingQuotesOffsetYPos);
            path.RLineTo(-cardHeightWidth, 0);

            path.LineTo((int)xPos, highlightTabBarOffsetYPos);
            path.RLineTo(cardHeightWidth, 0);

            path.LineTo((int)(xPos + cardHeightWidth), canvas.Height);
            path.RLineTo(-cardHeightWidth, 0);
            path.LineTo((int)xPos, 0);

            path.Close();
            canvas.DrawPath(path, paint);
        }
    }
}
