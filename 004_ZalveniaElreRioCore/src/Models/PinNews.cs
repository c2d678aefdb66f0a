namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Pins (Status true) or unpins a news item, optionally notifying followers and adding it to
    /// the favourites.
    /// </summary>
    public class PinNews
    {
        public string NewsId { get; set; }

        public NewsType NewsType { get; set; }

        public bool Status { get; set; }

        public bool SendNotify { get; set; }

        public bool AddFavorite { get; set; }
    }
}
