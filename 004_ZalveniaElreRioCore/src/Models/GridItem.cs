/*
 * Describes one tile in a grid: a title, an icon, display flags and a click action.
 */
using System;
namespace Zalvenia.ElreRio.Core.Models
{
    public class GridItem
    {
        public string Title { get; set; }
        public string Icon { get; set; }
		public string IconUrl { get; set; }
		public bool HasColor { get; set; }
		public Action OnClick { get; set; }
		public bool Warning { get; set; }
		public bool DependentsWarning { get; set; }

		/// <summary>
		/// Copies only the title, icon name, colour flag and warning flags. The clone has no
		/// IconUrl and a null OnClick, so callers must set those again.
		/// </summary>
		public GridItem CloneData()
		{
			return new GridItem
			{
				Title = Title,
				Icon = Icon,
				HasColor = HasColor,
				Warning = Warning,
				DependentsWarning = DependentsWarning,
			};
		}
    }
}
