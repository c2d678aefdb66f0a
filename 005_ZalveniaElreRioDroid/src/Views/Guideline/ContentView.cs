using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Zalvenia.ElreRio.Droid.Views.Guideline
{
    /// <summary>
    /// A guide page: an image with its description under it. A page with an overlay walks through
    /// the overlay's steps before the guide moves on to the next page.
    /// </summary>
    public class ContentView : LinearLayout
    {
        private readonly AppCompatImageView _imageView;
        private readonly AppCompatTextView _descriptionTextView;
        private ContentData _data;
        private OverlayView _overlay;
        private int _stateCount;

        public ContentData Data
        {
            get => _data;
            set
            {
                _data = value;
                _descriptionTextView.Text = value?.Description;
                if (!string.IsNullOrEmpty(value?.ImageName))
                {
                    _imageView.SetImageResource(Resources.GetIdentifier(value.ImageName, "drawable", Context.PackageName));
                }
            }
        }

        public ContentView(Context context) : base(context)
        {
            Orientation = Orientation.Vertical;
            _imageView = new AppCompatImageView(context);
            _descriptionTextView = new AppCompatTextView(context) { Gravity = GravityFlags.Center };
            ImageFrame = new FrameLayout(context);
            ImageFrame.AddView(_imageView, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            AddView(ImageFrame, new LayoutParams(ViewGroup.LayoutParams.MatchParent, 0, 1));
            AddView(_descriptionTextView);
        }

        protected FrameLayout ImageFrame { get; }

        protected AppCompatImageView ImageView => _imageView;

        protected AppCompatTextView DescriptionTextView => _descriptionTextView;

        /// <summary>
        /// Lays the overlay over the image; its steps run from 1 to stateCount.
        /// </summary>
        protected void SetOverlay(OverlayView overlay, int stateCount)
        {
            _overlay = overlay;
            _stateCount = stateCount;
            ImageFrame.AddView(overlay, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public virtual void StartAnimation()
        {
        }

        public virtual void StopAnimation()
        {
        }

        public virtual void OnVisible()
        {
        }

        public virtual void OnInvisible()
        {
        }

        public virtual void ResetState()
        {
            if (_overlay != null)
            {
                _overlay.CurrentState = 1;
            }
        }

        /// <summary>
        /// Shows the page's next step; false when the page has none left.
        /// </summary>
        public virtual bool GoToNextState()
        {
            if (_overlay == null || _overlay.CurrentState >= _stateCount)
            {
                return false;
            }

            _overlay.CurrentState++;
            return true;
        }
    }
}
