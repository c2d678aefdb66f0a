/*
 * Holds one benefit's title, subtitle, content, type and creation time, and derives two flags from
 * these values.
 */
using System;
using Zalvenia.ElreRio.Core.Definition.Interfaces;

namespace Zalvenia.ElreRio.Core.Models
{
    /// <summary>
    /// Benefit.
    /// </summary>
    public class Benefit : IBenefitObject
    {
        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public string Content { get; set; }

        /// <summary>
        /// Types 0 and 1, and any negative value, count as main; 2 and above do not.
        /// </summary>
        public bool IsMain => Type < 2;

        public string Subtitle { get; set; }

        public string Title { get; set; }

        public DateTime CreatedAtUTC { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// True only when all three text fields are null or empty; Type and CreatedAtUTC play no
        /// part.
        /// </summary>
        public bool IsEmpty => string.IsNullOrEmpty(Title) && string.IsNullOrEmpty(Content) && string.IsNullOrEmpty(Subtitle);
    }
}
