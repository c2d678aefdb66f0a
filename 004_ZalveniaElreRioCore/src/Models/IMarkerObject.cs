namespace Zalvenia.ElreRio.Core.Models
{
	/// <summary>
	/// Marker object interface
	/// </summary>
	public interface IMarkerObject
	{
		/// <summary>
		/// Coordinates are float, which holds fewer significant digits than double.
		/// </summary>
		string Id { get; set; }
		float Latitude { get; set; }
		float Longitude { get; set; }
	}
}
