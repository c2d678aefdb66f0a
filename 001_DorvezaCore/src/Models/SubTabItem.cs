/*
 * Sub-tab description; Feature starts as an empty string rather than null.
 */
namespace Dorveza.Core.Models
{
    public class SubTabItem
    {
        public string Title { get; set; }

        public string Feature { get; set; } = string.Empty;

        public int ContentType { get; set; }

        public object[] Parameters { get; set; }
    }
}
