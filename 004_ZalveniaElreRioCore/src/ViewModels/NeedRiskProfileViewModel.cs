/*
 * Loads and saves only the risk-profile questions for the current user. GetRiskProfileQuestions
 * runs a command that fetches them through KYCManager and assigns Questions in the callback;
 * UpdateRiskProfileAnswers writes the given answers and, after completion, shows a confirmation
 * message and navigates back once it is dismissed. InitCommands creates both commands and must run
 * before either public method.
 */
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using Zalvenia.ElreRio.Core.Definition.Classes.KYCNeed;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Resources;
using System.Collections.Generic;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class NeedRiskProfileViewModel : Dorveza.Core.ViewModels.BaseViewModel
    {
        private RelayCommandEx<IEnumerable<Question>> getRiskProfileQuestionsCommand;
        private RelayCommand<IEnumerable<Question>> updateRiskProfileQuestionsCommand;
        private KYCManager kycManager;

        private IEnumerable<Question> questions;

        /// <summary>
        /// Resolved from the ServiceLocator on first use and cached for the life of this view
        /// model.
        /// </summary>
        private KYCManager KYCManager => kycManager ?? (kycManager = ServiceLocator.Current.GetInstance<KYCManager>());

        public IEnumerable<Question> Questions { get => questions; set => Set(ref questions, value); }

        protected override void InitCommands()
        {
            base.InitCommands();
            getRiskProfileQuestionsCommand = new RelayCommandEx<IEnumerable<Question>>(() =>
            {
                // The questions are fetched for the user currently held in AppData.Instance.
                return KYCManager.GetRiskProfile(AppData.Instance.User.UserId);
            });

            updateRiskProfileQuestionsCommand = new RelayCommand<IEnumerable<Question>>((questions) =>
            {
                KYCManager.UpdateRiskProfile(questions);
            });
        }

        public void GetRiskProfileQuestions()
        {
            getRiskProfileQuestionsCommand.ExecuteAsync(this, (questions) =>
            {
                Questions = questions;
            });
        }

        /// <summary>
        /// The answers are passed to the command as given and saved with
        /// KYCManager.UpdateRiskProfile; the dialog and GoBack run only after that completes.
        /// </summary>
        public void UpdateRiskProfileAnswers(IEnumerable<Question> questionAnswers)
        {
            updateRiskProfileQuestionsCommand.ExecuteAsync(questionAnswers, this, () =>
            {
                DialogService.ShowMessage("Update risk profile successfully", "", AppResources.ButtonOK, () =>
                {
                    Navigator.GoBack();
                });
            });
        }
    }
}
