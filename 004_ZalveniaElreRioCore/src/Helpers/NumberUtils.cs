using System;
using System.Globalization;

namespace Zalvenia.ElreRio.Core.Helpers
{
	public static class NumberUtils
	{
		/// <summary>
		/// Whole number with the current culture's group separators, e.g. 12345.6 gives "12,346".
		/// </summary>
		public static string GetLocalizedNumber (double value)
		{
			return Math.Round (value).ToString ("N0", CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// value rounded up to a multiple of step, e.g. 23 and 5 give 25; a step of 0 or less
		/// leaves value as it is.
		/// </summary>
		public static int RoundOffTo (this int value, int step)
		{
			if (step <= 0) {
				return value;
			}
			return (value + step - 1) / step * step;
		}
	}
}
