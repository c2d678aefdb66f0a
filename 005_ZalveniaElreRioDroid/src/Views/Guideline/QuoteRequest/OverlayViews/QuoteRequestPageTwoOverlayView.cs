/*
 * Draws a tour overlay for the second quote-request page: an 80% black mask over a centred,
 * card-wide column, with one band left clear. CurrentState, from OverlayView, picks the band.
 * State 1 clears AgentSelectionOffset to CommentOffset, state 2 clears CommentOffset to
 * OkButtonOffset, and other states add no mask. Both methods build the same two-rectangle path
 * from fractions of canvas height and differ only in their offsets.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Graphics;

namespace Zalvenia.ElreRio.Droid.Views.Guideline.QuoteRequest.OverlayViews
{
    public class QuoteRequestPageTwoOverlayView : OverlayView
    {
        /// <summary>
        /// Band edges as fractions of canvas height. On a 1290-pixel-tall canvas they are 158, 466
        /// and 786.
        /// </summary>
        private const float AgentSelectionOffset = 0.12248062f;
        private const float CommentOffset = 0.36124030f;
        private const float OkButtonOffset = 0.60930234f;

        public QuoteRequestPageTwoOverlayView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public QuoteRequestPageTwoOverlayView(Context context) : base(context) { }

        public QuoteRequestPageTwoOverlayView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public QuoteRequestPageTwoOverlayView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public QuoteRequestPageTwoOverlayView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                                                                                                                              attrs,
                                                                                                                              defStyleAttr,
                                                                                                                              defStyleRes)
        { }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var paint = new Paint(PaintFlags.AntiAlias);
            paint.Color = Color.Argb(204, 0, 0, 0);
            paint.SetStyle(Paint.Style.Fill);

            // State 1 calls the method declared second below. The switch, not declaration order,
            // decides the sequence.
            switch (CurrentState)
            {
                case 1:
                    HighlightAgentSelectionArea(canvas, paint);
                    break;
                case 2:
                    HighlightCommentArea(canvas, paint);
                    break;
            }
        }

        /// <summary>
        /// The local names don't match the constants they hold: the clear band runs from
        /// CommentOffset to OkButtonOffset, 466 to 786 on a 1290-pixel canvas. Everything below 786
        /// is darkened.
        /// </summary>
        private void HighlightCommentArea(Canvas canvas, Paint paint)
        {
            // Card width is derived from height. xPos rounds the centred left edge to a whole
            // pixel, but the right edge adds the unrounded width.
            var cardHeightWidth = canvas.Height * WidthHeightRatio;
            var xPos = System.Math.Round((canvas.Width - cardHeightWidth) / 2);

            var highlightAgentSelectionOffsetYPos = canvas.Height * CommentOffset;
            var highlightCommentButtonOffsetYPos = canvas.Height * OkButtonOffset;
            var path = new Path();
            // Traces the top rectangle to the first offset, then the bottom rectangle from the
            // second offset to the canvas bottom. The left-edge stretch between them is walked
            // down and back up, so filling leaves that band unpainted.
            path.MoveTo((int)xPos, 0);
            path.RLineTo(cardHeightWidth, 0);
            path.RLineTo(0, highlightAgentSelectionOffsetYPos);
            path.RLineTo(-cardHeightWidth, 0);

            path.LineTo((int)xPos, highlightCommentButtonOffsetYPos);
            path.RLineTo(cardHeightWidth, 0);

            path.LineTo((int)(xPos + cardHeightWidth), canvas.Height);
            path.RLineTo(-cardHeightWidth, 0);
            path.LineTo((int)xPos, 0);

            path.Close();
            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Clears the band from AgentSelectionOffset to CommentOffset, which is 158 to 466 on a
        /// 1290-pixel canvas.
        /// </summary>
        private void HighlightAgentSelectionArea(Canvas canvas, Paint paint)
        {
            var cardHeightWidth = canvas.Height * WidthHeightRatio;
            var xPos = System.Math.Round((canvas.Width - cardHeightWidth) / 2);

            var highlightAgentSelectionOffsetYPos = canvas.Height * AgentSelectionOffset;
            var highlightCommentOffsetYPos = canvas.Height * CommentOffset;
            var path = new Path();
            path.MoveTo((int)xPos, 0);
            path.RLineTo(cardHeightWidth, 0);
            path.RLineTo(0, highlightAgentSelectionOffsetYPos);
            path.RLineTo(-cardHeightWidth, 0);

            // This drop down the left edge crosses the band. It is retraced upward by the final
            // LineTo, so it adds no filled area.
            path.LineTo((int)xPos, highlightCommentOffsetYPos);
            path.RLineTo(cardHeightWidth, 0);

            path.LineTo((int)(xPos + cardHeightWidth), canvas.Height);
            path.RLineTo(-cardHeightWidth, 0);
            path.LineTo((int)xPos, 0);

            path.Close();
            canvas.DrawPath(path, paint);
        }
    }
}
