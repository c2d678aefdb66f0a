/*
 * Allows entry to agent selection only if the user has an email. Without one it shows a warning
 * whose OK button opens profile editing. With one it fetches quick-buy agents asynchronously and
 * navigates with the chosen category and that agent list.
 */
using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Views;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class IMProductCategoriesViewModel : ProductCategoriesItemViewModel
	{
		RelayCommandEx<IEnumerable<Agent>> _getIMAgentsCommand;
		protected override void InitCommands()
		{
			base.InitCommands();

			_getIMAgentsCommand = new RelayCommandEx<IEnumerable<Agent>>(() =>
			{
				return AgentManager.GetQuickBuyAgents();
			});
		}

		public void NavigateToAgentSelectionScreenIfPossible(ProductCategory productCategory)
		{
			if (string.IsNullOrEmpty(AppData.Instance.User.Email))
			{
				DialogService.ShowMessage(AppResources.UpdateEmailContent, AppResources.Warning, AppResources.ButtonOK, AppResources.ButtonCancel, (obj) =>
				{
					if (obj)
					{
						Navigator.NavigateTo((int)ScreenKey.QAProfileEdit);
					}
				});
				// Returns here whether or not the user accepts the warning, so no agents are
				// fetched on this path.
				return;
			}

			_getIMAgentsCommand.ExecuteAsync(this, agents =>
			{
				Navigator.NavigateTo((int)ScreenKey.IMAgentSelection, new object[] { productCategory, agents });
			});
		}
	}
}
