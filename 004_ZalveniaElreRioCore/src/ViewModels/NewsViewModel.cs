/*
 * Fetches notifications from the last 90 days through a command created on first use. It counts
 * those with status New or Notified, publishes that count to the shared NotificationManager, and
 * then passes it to an optional callback.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Definition.Enums;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class NewsViewModel : BaseViewModel
	{
		const int NOITIFICATIONS_DAY_RANGE = 90;

		HomeManager _homeManager;
		public HomeManager HomeManager => _homeManager ??= ServiceLocator.Current.GetInstance<HomeManager>();


		RelayCommandEx<List<Notification>> _getNotificationsServiceCommand;
		public RelayCommandEx<List<Notification>> GetNotificationsServiceCommand => _getNotificationsServiceCommand ??= new RelayCommandEx<List<Notification>>(() =>
		{
			return HomeManager.GetNotificationsFromServer(NOITIFICATIONS_DAY_RANGE);
		});

		/// <summary>
		/// The count is published before onCompleted runs, so a caller that reads
		/// NotificationManager inside the callback sees the new number.
		/// </summary>
		public void GetNotificationsFromServer(System.Action<int> onCompleted = null)
		{
			GetNotificationsServiceCommand.ExecuteAsync(obj =>
			{
				int newNotificationsCount = obj.Count(IsNewNotification);
				Managers.NotificationManager.Instance.SetNotificationNumber(newNotificationsCount);

				onCompleted?.Invoke(newNotificationsCount);
			});
		}

		/// <summary>
		/// New and Notified both count as new; for example, two New, one Notified and two of any
		/// other status give 3.
		/// </summary>
		private bool IsNewNotification(Notification notification)
		{
			return notification.Status == NotificationStatus.New || notification.Status == NotificationStatus.Notified;
		}
	}
}
