namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define all types of Q&A
	/// </summary>
	public enum QAType
	{
		/// <summary>
		/// Ordinals start at zero; insert new types only at the end to keep existing numbers
		/// stable.
		/// </summary>
		Date,
		Text,
		BasicOption,
		VehicleOption,
		HouseOption,
		BeneficiaryOption,
		BeneficiaryOptionWhoNotTravelling,
		Notes,
		Attachments,
		TextNumeric,
        PDFAttachments,
    }
}
