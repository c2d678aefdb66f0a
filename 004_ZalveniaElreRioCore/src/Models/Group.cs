/*
 * Pairs a group header with the collection of items shown under it, for lists split into sections.
 */
using Dorveza.Core.Helpers;

namespace Zalvenia.ElreRio.Core.Models
{
    public class Group
    {
        public string Id { get; set; }
        public string Title { get; set; }

    }

	public class GroupSections<TModel>
	{
		public SmartCollection<TModel> Items { get; set; }
		public Group Group { get; set; }
	}
}
