/*
 * Apartment is 0 and the default value; Other is 1.
 */
namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	public enum PropertyType
	{
		Apartment,
		Other
	}
}
