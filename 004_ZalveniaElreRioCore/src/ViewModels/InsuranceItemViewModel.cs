using Microsoft.Practices.ServiceLocation;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;

using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using System;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
	/// <summary>
	/// Base for list items built from a model; setting Model triggers LoadData, which fills the
	/// display and agent properties.
	/// </summary>
	public abstract class InsuranceItemViewModel<TModel> : BaseViewModel
	{
		private RelayCommandEx<Agent> _getAgentDetailServiceCommand;

		#region Properties -> Public

		/// <summary>
		/// The model used to render this view-model.
		/// </summary>
		private TModel _model;

		/// <summary>
		/// The model used to render this view-model.
		/// </summary>
		public TModel Model
		{
			get
			{
				return _model;
			}

			// Each assignment reloads every derived property from the new model.
			set
			{
				_model = value;
				LoadData(_model);
			}
		}

		/// <summary>
		/// The unique identifier of the agent associated with current item.
		/// </summary>
		public string AgentId { get; protected set; } = null;

		/// <summary>
		/// Name of associated agent.
		/// </summary>
		public string AgentName { get; protected set; } = null;

		/// <summary>
		/// Display-friendly name of the company where associated agent works at.
		/// </summary>
		public string AgentCompany { get; protected set; } = null;

		/// <summary>
		/// URL to the avatar/photo of associated agent.
		/// </summary>
		public string AgentAvatarUrl { get; protected set; } = null;

		/// <summary>
		/// The name of current insurance item, e.g. IPhone 7 Protection Plan.
		/// </summary>
		public string Name { get; protected set; }

		/// <summary>
		/// The type of current item, e.g. a "Policy" or a "Claim".
		/// </summary>
		public string Type { get; protected set; }

		/// <summary>
		/// The <see cref="AgentManager"/> used to manage agents. It is being lazily loaded.
		/// </summary>
		#region Managers
		private AgentManager _agentManager;

		

		/// <summary>
		/// Get the <see cref="AgentManager"/> from the <see cref="ServiceLocator"/>.
		/// </summary>
		public AgentManager AgentManager => _agentManager ?? (_agentManager = ServiceLocator.Current.GetInstance<AgentManager>());
		#endregion

		#endregion

        #region Relay Commands

        private RelayCommand _navigateToAgentDetailsScreenCommand;
        public RelayCommand NavigateToAgentDetailsScreenCommand => _navigateToAgentDetailsScreenCommand ?? (_navigateToAgentDetailsScreenCommand =
                                                                   new RelayCommand(() =>
                                                                   {
                                                                       // The locally cached agents are tried first; the
                                                                       // service is called only when AgentId is not found
                                                                       // there or the local list is null.
                                                                       var agentDetail =
                                                                           AgentManager.GetLocalAgents()
                                                                               ?.Find(i => i.UserId == AgentId);
                                                                       if (agentDetail != null)
                                                                       {
                                                                           Navigator.NavigateTo((int)ScreenKey.AgentDetails, agentDetail);
                                                                           return;
                                                                       }

                                                                       _getAgentDetailServiceCommand
                                                                           .ExecuteAsync(this,
                                                                               obj =>
                                                                               {
                                                                                   Navigator.NavigateTo((int)ScreenKey.AgentDetails, obj);
                                                                               });
                                                                   }));
        #endregion

		#region Methods -> Protected

		/// <summary>
		/// Loads the data of a given model instance and assigning them to current ViewModel.
		/// </summary>
		/// <param name="model">The model object to load the data from.</param>
		protected virtual void LoadData(TModel model)
		{ }

		protected string GetAgentName(string firstName, string lastName)
		{
			// "Unknown" is shown unless both first and last names are present; a single name is
			// not shown alone.
			return !string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(lastName) ? firstName + " " + lastName : AppResources.Unknown;
		}

		protected override void InitCommands()
		{
			base.InitCommands();
			// This command is created in InitCommands rather than lazily, because the navigate
			// command uses the field directly and needs it to exist.
			_getAgentDetailServiceCommand = new RelayCommandEx<Agent>(() => AgentManager.GetAgentDetailFromService(AgentId));
		}

		#endregion
	}
}
