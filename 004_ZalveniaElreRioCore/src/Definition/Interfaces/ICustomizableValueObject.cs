namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// The constraint ensures the paired detail exposes its Customizable flag next to the custom
	/// value.
	/// </summary>
	public interface ICustomizableValueObject<TCustomizable> where TCustomizable : ICustomizable
	{
		/// <summary>
		/// Getter, Setter for the detail in the customizable value object
		/// </summary>
		TCustomizable Detail { get; set; }
		/// <summary>
		/// Getter, Setter for the customize value in the customizable value object
		/// </summary>
		string CustomizeValue { get; set; }
	}
}
