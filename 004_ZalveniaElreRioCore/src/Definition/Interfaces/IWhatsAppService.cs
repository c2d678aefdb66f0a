using Zalvenia.ElreRio.Core.Definition.Classes;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Define interface for WhatsApp service.
	/// </summary>
	public interface IWhatsAppService
	{
		/// <summary>
		/// Send share information to whatsapp client
		/// </summary>
		/// <param name="data">Share information to send</param>
		void Send(WhatsAppDataModel data);
	}
}
