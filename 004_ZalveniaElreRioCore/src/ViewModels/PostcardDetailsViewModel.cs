/*
 * Loads and shows one postcard. InitCommands wires GetPostcardCommand so that it runs the server
 * command asynchronously with the notification data and hands the resulting Postcard to SetData.
 * SetData assigns the bindable Postcard while holding _locker. Two commands open
 * ExternalHeaderPage: one with the link it is given, the other with the loaded postcard's
 * UrlContent. Cleanup clears the postcard before the base cleanup runs.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class PostcardDetailsViewModel: BaseViewModel
	{
		private PostcardManager _postcardManager;

		#region Command
		public RelayCommand<PostcardNotificationData> GetPostcardCommand;

		private RelayCommand<string> _navigateToExternalCommand;
		private RelayCommand<PostcardNotificationData, Postcard> _getPostcardCommandFromServer;
		protected override void InitCommands()
		{
			// Reading PostcardManager here resolves the manager through the service locator when
			// the commands are created.
			_getPostcardCommandFromServer = new RelayCommand<PostcardNotificationData, Postcard>(PostcardManager.GetPostcard);
			GetPostcardCommand = new RelayCommand<PostcardNotificationData>(
				command =>
				{
					_getPostcardCommandFromServer.ExecuteAsync(command, (result) =>
					{
						SetData(result);
					});
				});
		}
		#endregion

		#region Postcard
		private Postcard _postcard;
		public Postcard Postcard
		{
			get => _postcard;
			set => Set(() => Postcard, ref _postcard, value);
		}
		#endregion
		#region navigate to External url
		public RelayCommand<string> NavigateToExternalCommand => _navigateToExternalCommand
			?? (_navigateToExternalCommand = new RelayCommand<string>((link) =>
			{
				Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, link, false);
			}));
		private RelayCommand<string> _navigateToContentURLCommand;
		public RelayCommand<string> NavigateToContentURLCommand => _navigateToContentURLCommand
			?? (_navigateToContentURLCommand = new RelayCommand<string>((link) =>
			{
			  // The link argument is ignored; the URL comes from Postcard.UrlContent. Postcard
			  // must therefore be loaded before this command runs.
			  Navigator.NavigateTo((int)ScreenKey.ExternalHeaderPage, Postcard.UrlContent, false);
			}));
		#endregion
		private void SetData(Postcard data)
		{
			lock (_locker)
			{
				Postcard = data;
			}
		}

		public PostcardManager PostcardManager => _postcardManager ?? (_postcardManager = ServiceLocator.Current.GetInstance<PostcardManager>());
		public override void Cleanup()
		{
			// Goes through the setter, so bindings see the postcard cleared.
			Postcard = null;
			base.Cleanup();
		}
	}
}
