using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    /// <summary>
    /// Holds the property types a property can be given.
    /// </summary>
    public interface IPropertyObject
    {
        List<string> PropertyType { get; set; }
    }
}
