/*
 * Two parallel ten-color palettes hold the same RGB values in the same order. One uses OxyPlot
 * OxyColor for plotted series and the other uses Android Color for legend views, so a series and
 * its legend entry picked by the same index share a color.
 */
using Android.Graphics;
using OxyPlot;

namespace Zalvenia.ElreRio.Droid.Helper
{
    public static class ChartHelper
    {
        /// <summary>
        /// Edit together with LegendColor below, because entries are matched by position.
        /// </summary>
        public static readonly OxyColor[] ChartColor = 
        {
            OxyColor.FromRgb(255, 224, 79),
            OxyColor.FromRgb(228, 58, 104),
            OxyColor.FromRgb(79, 158, 255),
            OxyColor.FromRgb(31, 204, 132),
            OxyColor.FromRgb(127, 71, 86),
            OxyColor.FromRgb(255, 106, 79),
            OxyColor.FromRgb(132, 178, 36),
            OxyColor.FromRgb(107, 28, 178),
            OxyColor.FromRgb(132, 178, 36),
            OxyColor.FromRgb(31, 181, 204)
        };
    }

    public static class ChartColor
    {
        public static readonly Color[] LegendColor =
        {
            Color.Rgb(255, 224, 79),
            Color.Rgb(228, 58, 104),
            Color.Rgb(79, 158, 255),
            Color.Rgb(31, 204, 132),
            Color.Rgb(127, 71, 86),
            Color.Rgb(255, 106, 79),
            Color.Rgb(132, 178, 36),
            Color.Rgb(107, 28, 178),
            Color.Rgb(132, 178, 36),
            Color.Rgb(31, 181, 204)
        };
    }
}
