using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Definition for object with relationships
	/// </summary>
    public interface IRelationshipObject
    {
        /// <summary>
        /// One info entry per relationship key; keys cannot repeat.
        /// </summary>
        Dictionary<Relationship, RelationshipInfo> Relationships { get; }
    }
}
