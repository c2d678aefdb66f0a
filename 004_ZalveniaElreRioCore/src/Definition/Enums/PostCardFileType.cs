namespace Zalvenia.ElreRio.Core.Definition.Enums
{
	/// <summary>
	/// Define Post card file type
	/// </summary>
	public enum PostcardFileType
	{
		/// <summary>
		/// Ordinals start at zero; new members belong at the end to keep existing values.
		/// </summary>
		PostcardTemplate,
		Attachment,
        UploadTemplate
	}
}
