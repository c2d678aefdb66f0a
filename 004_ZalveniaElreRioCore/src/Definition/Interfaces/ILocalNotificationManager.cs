using System;

namespace Zalvenia.ElreRio.Core.Definition.Interfaces
{
	/// <summary>
	/// Manager the local notification in a shared way.
	/// </summary>
    public interface ILocalNotificationManager
    {
		/// <summary>
		/// Remember the visible flag to prevent multiple local notification. The user must react with the first notification.
		/// </summary>
		bool IsVisible { get; set; }
		/// <summary>
		/// Show notification and invoke the handler when the user click OK on the notification
		/// </summary>
		/// <param name="title">Title of the notification</param>
		/// <param name="message">Content of the notification</param>
		/// <param name="handler">Notification handler</param>
		void Show(string title, string message, Action handler);
		/// <summary>
		/// Cancel all notification
		/// </summary>
		void Cancel();
	}
}
