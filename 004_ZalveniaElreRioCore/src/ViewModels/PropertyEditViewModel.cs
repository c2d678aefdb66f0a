/*
 * Edits or deletes the property held by the base class. UpdateProperty sends Property to
 * PropertyManager.UpdateProperty and hands the returned string to UpdatePropertyCompleted.
 * DeleteProperty asks for confirmation, then runs a command that turns the manager's delete into a
 * true or false result. True shows a deleted dialog and goes back; false shows a failure dialog
 * and stays.
 */
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	public class PropertyEditViewModel : PropertyBaseViewModel
	{
		#region Commands

		private RelayCommandEx<string> _updateProperty;
		public RelayCommandEx<string> UpdatePropertyCommand => _updateProperty ?? (_updateProperty =
			new RelayCommandEx<string>(() =>
			{
				return PropertyManager.UpdateProperty(Property);
			}));

		#endregion

		#region Methods

		private RelayCommandEx<bool> _deletePropertyCommand;
		private RelayCommandEx<bool> DeletePropertyCommand => _deletePropertyCommand ?? (_deletePropertyCommand =
			new RelayCommandEx<bool>(() =>
			{
				// Any exception from the delete, including one from a null Property, is caught and
				// reported as false, so the failure dialog appears instead of the exception
				// leaving this lambda.
				try
				{
					PropertyManager.DeleteProperty(Property.PropertyId);
					return true;
				}
				catch
				{
					return false;
				}
			}));


		public void UpdateProperty()
		{
			UpdatePropertyCommand.ExecuteAsync(this, obj =>
			{
				UpdatePropertyCompleted(obj);
			});
		}

		public void DeleteProperty()
		{
			DialogService.ShowMessage(AppResources.DeletePropertyContent, AppResources.LabelDeleteProperty,
				AppResources.ButtonOK, AppResources.ButtonCancel, (res) =>
				{
					// Cancel yields false, and nothing further runs.
					if (res)
					{
						DeletePropertyCommand.ExecuteAsync(this, result =>
						{
							if (result)
							{
								DialogService.ShowMessage(AppResources.PropertyDeletedContent, AppResources.PropertyDeletedTitle,
									AppResources.ButtonOK, () =>
									{
										Navigator.GoBack();
									});
							}
							else
							{
								// With a null callback, dismissing the failure dialog only closes
								// it, and the user stays on this screen.
								DialogService.ShowMessage(AppResources.PropertyDeleteFailedContent, AppResources.PropertyDeleteFailedTitle,
								AppResources.ButtonOK, null);
							}
						});
					}
				});
		}

		public void NavigateToMyDocumentsScreen()
		{
			// No parameter is passed, so the document list opens without reference to this
			// property.
			Navigator.NavigateTo((int)ScreenKey.MyDocumentList);
		}
		#endregion

        /// <summary>
        /// A null or empty result counts as failure and shows nothing; any other result confirms
        /// and returns to the previous screen.
        /// </summary>
        private void UpdatePropertyCompleted(string result)
        {
            if (!string.IsNullOrEmpty(result))
            {
                DialogService.ShowMessage(AppResources.PropertyUpdated, AppResources.PropertyDetailsHeader, AppResources.ButtonOK, () => Navigator.GoBack());
            }
        }
	}
}
