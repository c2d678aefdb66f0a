namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
    /// <summary>
    /// Marks a model that can stand as the detail of a quote request answer (a dependant, a
    /// property, a vehicle); its properties are shown as the answer's details.
    /// </summary>
    public interface IAnswerDetailsObject
    {
    }
}
