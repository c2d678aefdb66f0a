/*
 * Shows the result of a payment and gathers an optional rating of the visit. LoadData stores the
 * amount, and each change to a score or the comment recalculates IsRating. SubmitRatingResult
 * sends the rating for the clinic stored in AppData by the check-in, when there is one, and closes
 * the screen once that finishes. Closing navigates to the main screen and shows a confirmation
 * whose wording depends on whether an agent name or clinic info is present.
 */
using System;
using Dorveza.Core.ViewModels;
using Dorveza.Core.Helpers;
using GalaSoft.MvvmLight.Command;
using Zalvenia.ElreRio.Core.Managers;
using Dorveza.Core.Services.RF;
using Microsoft.Practices.ServiceLocation;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class PaymentResultViewModel : BaseViewModel
    {
        private string _currentDateTime;
        private string _amount;
        private bool _isRating;
        private int _satisfactionSocre;
        private int _timeScore;
        private ClinicManager _clinicManager;
        private RelayCommand _closeResultCommand;
        private RelayCommand<string> _saveRatingComment;
        public string CurrentDateTime
        {
            // Formatted once on the first read and cached, so later reads keep that first time.
            get { return _currentDateTime ?? (_currentDateTime = DateTime.Now.ToString("dd MMM yyyy, HH:mm tt")); }
        }

        public string AgentName
        {
            get;
            set;
        }

        public bool IsRating
        {
            get { return _isRating; }
            set { Set(() => IsRating, ref _isRating, value); }
        }

        public int SatisfactionScore
        {
            get { return _satisfactionSocre; }
            set
            {
                Set(() => SatisfactionScore, ref _satisfactionSocre, value);
                CheckFeedback();
            }
        }

        public int TimeScore
        {
            get { return _timeScore; }
            set
            {
                Set(() => TimeScore, ref _timeScore, value);
                CheckFeedback();
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                Set(() => Comment, ref _comment, value);
                CheckFeedback();
            }
        }

        public ClinicManager ClinicManager
        {
            get { return _clinicManager ?? (_clinicManager = ServiceLocator.Current.GetInstance<ClinicManager>()); }
        }

        public void SubmitRatingResult()
        {
            var clinicId = AppData.Instance.ClinicInfo?.Id;
            // Without a stored clinic id, the screen closes without saving; otherwise the close
            // runs as the save's completion callback.
            if (!string.IsNullOrEmpty(clinicId))
                SaveRatingComment.ExecuteAsync(clinicId, this, () => CloseResultCommand.Execute(null));
            else
                CloseResultCommand.Execute(null);
        }

        /// <summary>
        /// IsRating is true when any of the comment, time score or satisfaction score is filled in;
        /// a whitespace-only comment with both scores at 0 gives false.
        /// </summary>
        private void CheckFeedback()
        {
            if (!string.IsNullOrWhiteSpace(Comment) || TimeScore > 0 || SatisfactionScore > 0)
                IsRating = true;
            else
                IsRating = false;
        }

        public void LoadData(string amount)
        {
            _amount = amount;
        }

        public void ClearData()
        {
            // Each setter re-runs CheckFeedback, so IsRating only ends false once all three values
            // are cleared; the comment is reset last.
            TimeScore = 0;
            SatisfactionScore = 0;
            IsRating = false;
            Comment = string.Empty;
        }

        private string _comment = string.Empty;

        #region commands

        private RelayCommand CloseResultCommand
        {
            get
            {
                return _closeResultCommand ?? (_closeResultCommand = new RelayCommand(() =>
                       {
                           string message = "";
                           // Navigation happens before the message, so the dialog appears over the
                           // main screen.
                           Navigator.GoBack((int)ScreenKey.Main);
                           if (!string.IsNullOrEmpty(AgentName))
                           {
                               // The message reads the backing field, which holds the time
                               // captured when CurrentDateTime was first read; an agent name takes
                               // priority over clinic details.
                               message =
                                   $"We confirm that you have made a payment for {AgentName} on {_currentDateTime}.\r\nCheck your email for full details.\r\nThank you for using the Jalvarel Payment Scheme supported by GrabPay!";
                           }
                           else
                           {
                               var info = AppData.Instance.ClinicInfo;
                               if (info != null)
                               {
                                   message =
                                        $"Your GrabPay payment of SGD {_amount} for the Healthcare services at {info.ClinicName} - {info.Address} at {_currentDateTime} is complete.";
                               }
                               else
                               {
                                   // Used when neither an agent name nor clinic info is available.
                                   message =
                                        $"Your GrabPay payment of SGD {_amount} for the Healthcare services at Braririo Clinic at {_currentDateTime} is complete.";
                               }
                           }

                           DialogService.ShowMessage(message, "");
                       }));
            }
        }

        private RelayCommand<string> SaveRatingComment
        {
            get
            {
                return _saveRatingComment ?? (_saveRatingComment = new RelayCommand<string>(braririoId =>
                       {
                           //Send feed back
                           if(IsRating)
                            ClinicManager.SaveRating(braririoId, SatisfactionScore, TimeScore, Comment);
                       }));
            }
        }

        #endregion
    }
}
