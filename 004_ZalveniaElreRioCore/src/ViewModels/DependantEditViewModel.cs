/*
 * Edits or deletes the Dependant inherited from the base view model. UpdateDependant runs the
 * update command asynchronously and hands the returned string to UpdateDependantCompleted.
 * DeleteDependant asks for confirmation first and runs the delete command only when the user picks
 * OK. The delete command reports success as a bool, so its callback can show either a success
 * dialog that leads back or a failure dialog that keeps the screen open.
 */
using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Attributes;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public partial class DependantEditViewModel : DependantBaseViewModel
	{
		#region Command
		private RelayCommandEx<bool> _deleteDependantCommand;
		private RelayCommandEx<bool> DeleteDependantCommand => _deleteDependantCommand
			?? (_deleteDependantCommand = new RelayCommandEx<bool>(() =>
			{
				// Every exception is caught and turned into false, including one thrown when
				// Dependant is null, so the caller only learns success or failure.
				try
				{
					DependantManager.DeleteDependant(Dependant.DependantId);
					return true;
				}
				catch
				{
					return false;
				}
			}));

        #endregion
     
        #region Update Dependant
        private RelayCommandEx<string> _updateDependant;
		
		public RelayCommandEx<string> UpdateDependantCommand => _updateDependant
			?? (_updateDependant = new RelayCommandEx<string>(() => DependantManager.UpdateDependant(Dependant)));

		public void UpdateDependant()
		{
			UpdateDependantCommand.ExecuteAsync(this, (obj) => { UpdateDependantCompleted(obj); });
		}
        #endregion
        public void DeleteDependant()
		{
			DialogService.ShowMessage(AppResources.DeleteDependantContent, AppResources.LabelDeleteDependant, 
				AppResources.ButtonOK, AppResources.ButtonCancel, 
				(obj) =>
				{ if (obj)
					{
						// Reached only when the user chose OK. Cancel passes false and nothing
						// else happens.
						DeleteDependantCommand.ExecuteAsync(this, (result) =>
						{
							// On true, OK on the success dialog navigates back. On false, the
							// failure dialog has no callback, so the user stays on this screen.
							if (result)
							{
								DialogService.ShowMessage(
									AppResources.DependantDeletedContent,
									AppResources.DependantDeletedTitle,
									AppResources.ButtonOK,
									() =>
									{
										Navigator.GoBack();
									}
								);
							}
							else
								DialogService.ShowMessage(
									AppResources.DependantDeleteFailedContent,
									AppResources.DependantDeleteFailedTitle,
									AppResources.ButtonOK,
									null
								);
						});
					}
				});
		}

    
        /// <summary>
        /// A null or empty result counts as failure and shows nothing; any other result confirms
        /// and returns to the previous screen.
        /// </summary>
        private void UpdateDependantCompleted(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.DependantUpdated, AppResources.DependantDetailsHeader, AppResources.ButtonOK, () => Navigator.GoBack());
            }
        }
	}
}
