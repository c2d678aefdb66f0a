/*
 * Custom FrameLayout that shows a name and three item images, tinted by how many items are
 * finished. Each constructor that takes a Context inflates the MedalView layout, finds the child
 * views and tints all three images grey. Setting any of the three finish flags recomputes Status
 * and re-tints the images. When all items are finished, every image gets the strong colour; when
 * none are, every image is grey; in a mix, finished images get the pale colour and the rest stay
 * grey. Setting an image resource or the name only updates the matching child view.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
namespace Zalvenia.ElreRio.Droid.Screens.MembershipCardV2
{
    class MedalView : FrameLayout
    {
        /// <summary>
        /// Tint colours are parsed each time they are applied. FullyFinished is used only when all
        /// three items are finished, PartlyFinished marks finished items in a mixed state, and
        /// NotFinished covers the rest.
        /// </summary>
        const string FullyFinishedColor = "#AA1E8A";
        const string PartlyFinishedColor = "#F7D3EF";
        const string NotFinishedColor = "#CCCCCC";

        /// <summary>
        /// Set in Initialize; the JNI-handle constructor does not call Initialize, so these stay
        /// null on that path.
        /// </summary>
        private ImageView item1ImageView;
        private ImageView item2ImageView;
        private ImageView item3ImageView;
        private TextView nameTextView;

        /// <summary>
        /// Backing values; the setters also push each value straight into its child view.
        /// </summary>
        private int item1ImageResource;
        private int item2ImageResource;
        private int item3ImageResource;
        private bool item1Finish;
        private bool item2Finish;
        private bool item3Finish;
        private string name;

        public int Item1ImageResource
        {
            get { return item1ImageResource; }
            set
            {
                item1ImageResource = value;
                item1ImageView.SetImageResource(value);
            }
        }

        public int Item2ImageResource
        {
            get { return item2ImageResource; }
            set
            {
                item2ImageResource = value;
                item2ImageView.SetImageResource(value);
            }
        }

        public int Item3ImageResource
        {
            get { return item3ImageResource; }
            set
            {
                item3ImageResource = value;
                item3ImageView.SetImageResource(value);
            }
        }

        /// <summary>
        /// Each finish setter re-tints all three images, not just its own, because one flag can
        /// move the whole medal between NotYet, Partly and Fully.
        /// </summary>
        public bool Item1Finish
        {
            get { return item1Finish; }
            set
            {
                item1Finish = value;
                UpdateItemColors();
            }
        }

        public bool Item2Finish
        {
            get { return item2Finish; }
            set
            {
                item2Finish = value;
                UpdateItemColors();
            }
        }

        public bool Item3Finish
        {
            get { return item3Finish; }
            set
            {
                item3Finish = value;
                UpdateItemColors();
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                nameTextView.Text = value;
            }
        }

        /// <summary>
        /// Derived on every read and never stored. Example: flags true, false, true fail the AND
        /// but pass the OR, giving Partly; all false gives NotYet.
        /// </summary>
        public FinishStatus Status
        {
            get
            {
                bool fullyFinished = Item1Finish && Item2Finish && Item3Finish;
                if (fullyFinished)
                {
                    return FinishStatus.Fully;
                }

                bool partlyFinished = Item1Finish || Item2Finish || Item3Finish;
                if (partlyFinished)
                {
                    return FinishStatus.Partly;
                }

                return FinishStatus.NotYet;
            }
        }

        public enum FinishStatus
        {
            NotYet,
            Partly,
            Fully
        }

        public MedalView(Context context) : base(context)
        {
            Initialize(context);
        }

        public MedalView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public MedalView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize(context);
        }

        public MedalView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(context);
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java object; it skips Initialize, so no child
        /// views are looked up here.
        /// </summary>
        protected MedalView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize(Context context)
        {
            // Inflates into this view, so the layout's children become children of the medal and
            // FindViewById can reach them.
            View.Inflate(context, Resource.Layout.MedalView, this);
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            item1ImageView = FindViewById<ImageView>(Resource.Id.item1ImageView);
            item2ImageView = FindViewById<ImageView>(Resource.Id.item2ImageView);
            item3ImageView = FindViewById<ImageView>(Resource.Id.item3ImageView);
            // Starts grey to match the default false flags, without going through Status.
            UpdateItemsNotFinishedColor();
        }

        private void UpdateItemColors()
        {
            // default shares the NotYet branch, so an unexpected value falls back to grey.
            switch (Status)
            {
                case FinishStatus.Partly:
                    UpdateItemsPartlyFinishedColor();
                    break;
                case FinishStatus.Fully:
                    UpdateItemsFullyFinishedColor();
                    break;
                case FinishStatus.NotYet:
                default:
                    UpdateItemsNotFinishedColor();
                    break;
            }
        }

        /// <summary>
        /// Example: with only item 2 finished, item 2 gets the pale colour and items 1 and 3 get
        /// grey.
        /// </summary>
        private void UpdateItemsPartlyFinishedColor()
        {
            Color color = Color.ParseColor(PartlyFinishedColor);
            Color notFinishedColor = Color.ParseColor(NotFinishedColor);

            if (Item1Finish)
            {
                item1ImageView.SetColorFilter(color);
            }
            else
            {
                item1ImageView.SetColorFilter(notFinishedColor);
            }

            if (Item2Finish)
            {
                item2ImageView.SetColorFilter(color);
            }
            else
            {
                item2ImageView.SetColorFilter(notFinishedColor);
            }

            if (Item3Finish)
            {
                item3ImageView.SetColorFilter(color);
            }
            else
            {
                item3ImageView.SetColorFilter(notFinishedColor);
            }
        }

        private void UpdateItemsFullyFinishedColor()
        {
            Color color = Color.ParseColor(FullyFinishedColor);
            item1ImageView.SetColorFilter(color);
            item2ImageView.SetColorFilter(color);
            item3ImageView.SetColorFilter(color);
        }

        private void UpdateItemsNotFinishedColor()
        {
            Color color = Color.ParseColor(NotFinishedColor);
            item1ImageView.SetColorFilter(color);
            item2ImageView.SetColorFilter(color);
            item3ImageView.SetColorFilter(color);
        }
    }
}
