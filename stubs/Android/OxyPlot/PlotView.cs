// Stands in for OxyPlot.Xamarin.Android's PlotView (not served here; OxyPlot.Core is): the view
// that shows a plot model. Nothing is drawn; setting a model attaches it, as the real view does.
using Android.Content;
using Android.Util;
using Android.Views;
using OxyPlot;

namespace OxyPlot.Xamarin.Android
{
    public class PlotView : View, IPlotView
    {
        private PlotModel _model;

        public PlotView(Context context) : base(context)
        {
        }

        public PlotView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public PlotModel Model
        {
            get => _model;
            set
            {
                if (_model != value)
                {
                    ((IPlotModel)_model)?.AttachPlotView(null);
                    _model = value;
                    ((IPlotModel)_model)?.AttachPlotView(this);
                    InvalidatePlot(true);
                }
            }
        }

        Model IView.ActualModel => _model;

        public PlotModel ActualModel => _model;

        /// <summary>
        /// Null here, unlike OxyPlot's view, which gives a controller for touch input.
        /// </summary>
        public IController ActualController => null;

        public OxyRect ClientArea => new OxyRect(0, 0, Width, Height);

        public void InvalidatePlot(bool updateData = true) => ((IPlotModel)_model)?.Update(updateData);

        /// <summary>
        /// The tracker, zoom, clipboard and cursor calls do nothing here.
        /// </summary>
        public void HideTracker()
        {
        }

        public void HideZoomRectangle()
        {
        }

        public void SetClipboardText(string text)
        {
        }

        public void SetCursorType(CursorType cursorType)
        {
        }

        public void ShowTracker(TrackerHitResult trackerHitResult)
        {
        }

        public void ShowZoomRectangle(OxyRect rectangle)
        {
        }
    }
}
