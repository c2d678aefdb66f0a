/*
 * Shows renewals grouped into one section per agent and supplies the row view model that opens a
 * renewal's details. In MyRenewalViewModel, both public commands go through the service command
 * built in InitCommands, which fetches from the server and groups the list with PrepareData;
 * SetData then refills the bound collection. GetMyRenewalsCommand checks the local store first:
 * renewals already cached are grouped and shown at once, before the server refresh.
 * MyRenewalItemViewModel turns an assigned Renewal into display strings, and its command fetches
 * the full record before navigating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Definition;
using Dorveza.Core.Helpers;
using Dorveza.Core.Models;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;
using ServiceLocator = Microsoft.Practices.ServiceLocation.ServiceLocator;
using Zalvenia.ElreRio.Core.Definition.Classes;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class MyRenewalViewModel: BaseViewModel
    {
        SmartCollection<GroupSections<Renewal>> _data = new SmartCollection<GroupSections<Renewal>>();

        #region Services

        RenewalManager _renewalManager;
        public RenewalManager RenewalManager
        {
            get
            {
                return _renewalManager ?? (_renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>());
            }
        }
        #endregion

        #region Data
        public SmartCollection<GroupSections<Renewal>> Data { get { return _data; } set { Set(() => Data, ref _data, value); } }

        #endregion

        #region Commands
        RelayCommandEx<List<GroupSections<Renewal>>> _getMyRenewalsServiceCommand;
        RelayCommand _getMyRenewalsCommand;
        public RelayCommand GetMyRenewalsCommand
        {
            get
            {
                return _getMyRenewalsCommand ?? (_getMyRenewalsCommand = new RelayCommand(() =>
                    {
                        // With missing or empty local data there is nothing to show yet, so the
                        // server load uses the overload that also receives this view model.
                        // Otherwise the cached list is shown first and then replaced when the
                        // server answers.
                        var data = RenewalManager.GetMyRenewalsFromLocal();
                        if (data == null || data.Count == 0)
                        {
                            _getMyRenewalsServiceCommand.ExecuteAsync(this, renewals =>
                                {
                                    SetData(renewals);
                                }, ex =>
                                {
                                    OnRequestingEnded();
                                });
                        }
                        else
                        {
                            // Local renewals are grouped the same way as server results, so the
                            // list keeps its shape when the refresh replaces it.
                            SetData(PrepareData(data));
                            _getMyRenewalsServiceCommand.ExecuteAsync(renewals =>
                                {
                                    SetData(renewals);
                                }, ex =>
                                {
                                    OnRequestingEnded();
                                });
                        }
                    }));

            }
        }

        RelayCommand _getMyRenewalsFromServerCommand;
        public RelayCommand GetMyRenewalsFromServerCommand
        {
            get
            {
                return _getMyRenewalsFromServerCommand ?? (_getMyRenewalsFromServerCommand = new RelayCommand(() =>
                    {
                        _getMyRenewalsServiceCommand.ExecuteAsync(renewals =>
                            {
                                SetData(renewals);
                            }, ex =>
                            {
                                // This refresh uses the overload without the view model; a failure
                                // leaves the current sections in place.
                                OnRequestingEnded();
                            });
                    }));

            }
        }
        #endregion


        #region Method
        void SetData(List<GroupSections<Renewal>> data)
        {
            // Reset refills the same collection, so Set would not notify; the explicit
            // RaisePropertyChanged makes bindings re-read Data. The lock keeps overlapping
            // callbacks from interleaving.
            lock (_locker)
            {
                Data.Reset(data);
                this.RaisePropertyChanged("Data");
            }
        }

        /// <summary>
        /// Builds one section per distinct AgentId, titled with the first matching renewal's first
        /// and last name joined by a space. For AgentIds A, B, A the result is two sections: A
        /// holds the first and third renewals, B holds the second. An empty list yields no
        /// sections, and a null list makes Select throw.
        /// </summary>
        List<GroupSections<Renewal>> PrepareData(List<Renewal> renewals)
        {
            var sections = new List<GroupSections<Renewal>>();
            var listAgentId = renewals.Select(p => p.AgentId).Distinct().ToList();


            foreach (var agId in listAgentId)
            {
                var data = new SmartCollection<Renewal>(renewals.FindAll(p => p.AgentId == agId));
                if (data != null && data.Count > 0)
                {
                    sections.Add(new GroupSections<Renewal>
                        {
                            Group = new Group { Title = data[0].AgentFirstname + " " + data[0].AgentLastname },
                            Items = data
                        });
                }
            }
            return sections;
        }
        #endregion

        protected override void InitCommands()
        {
            _getMyRenewalsServiceCommand = new RelayCommandEx<List<GroupSections<Renewal>>>(() =>
                {
                    // There is no try/catch here, unlike the per-agent view model, so a server
                    // exception is not replaced by local data.
                    var list = RenewalManager.GetMyRenewalsFromServer();

                    return PrepareData(list);
                });
        }
    }

    public class MyRenewalItemViewModel: BaseViewModel
    {
        #region Data
        public string ProductName { get; set; }
        public string Premium { get; set; }
        public string AgentName { get; set; }
        public string DateOfExpiry { get; set; }
        public string ExpireIn { get; set; }
        Renewal _renewal;
        /// <summary>
        /// Assigning a renewal rebuilds the display strings, while assigning null leaves the
        /// previous strings in place.
        /// </summary>
        public Renewal Renewal
        {
            get
            {
                return _renewal;
            }
            set
            {
                _renewal = value;
                if (_renewal != null)
                {
                    if (!string.IsNullOrEmpty(_renewal.CompanyPolicyNumber))
                    {
                        // Every occurrence of " Insurance" is removed: category "Motor Insurance"
                        // with policy number "P1" gives "Motor - P1", and without a policy number
                        // the result is just "Motor".
                        ProductName = _renewal.ProductCategory.Replace(" Insurance", "") + " - " + _renewal.CompanyPolicyNumber;
                    }
                    else
                    {
                        ProductName = _renewal.ProductCategory.Replace(" Insurance", "") ?? "";
                    }

                    // C0 formats the premium as currency in the current culture with no decimals,
                    // so 1234.6 shows as 1,235 with that culture's symbol. The expiry date below
                    // uses a two-digit day, an abbreviated month name and a four-digit year.
                    Premium = AppResources.LabelRenewalPremium + " " + _renewal.Premium.ToString("C0");
                    DateOfExpiry = AppResources.LabelDateOfExpiry + " " + _renewal.ExpiryDate.ToString("dd MMM yyyy");
                    ExpireIn = _renewal.ExpiryDate.CalculateExpiredTime();
                }
            }
        }

        #endregion

        #region Services

        RenewalManager _renewalManager;
        public RenewalManager RenewalManager
        {
            get
            {
                return _renewalManager ?? (_renewalManager = ServiceLocator.Current.GetInstance<RenewalManager>());
            }
        }
        #endregion

        #region Commands

        RelayCommand _navigateToRenewalDetailsCommand;
        public RelayCommand NavigateToRenewalDetailsCommand
        {
            get
            {
                return _navigateToRenewalDetailsCommand ?? (_navigateToRenewalDetailsCommand = new RelayCommand(() =>
                    {
                        // Fetches the full renewal by this row's RenewalId. A null result means no
                        // navigation. The fetched record takes the row's PolicyCode before it is
                        // passed to the AgentRenewalDetails screen.
                        _getRenewalDetailCommand.ExecuteAsync(this, renewal =>
                            {
                                if (renewal != null)
                                {
                                    renewal.PolicyCode=Renewal.PolicyCode;
                                    Navigator.NavigateTo((int)ScreenKey.AgentRenewalDetails, renewal);
                                }
                            });
                    }));
            }
        }

        /// <summary>
        /// Assigned only in InitCommands, which must run before NavigateToRenewalDetailsCommand
        /// executes.
        /// </summary>
        RelayCommandEx<Renewal> _getRenewalDetailCommand;
        #endregion

        protected override void InitCommands()
        {
            _getRenewalDetailCommand = new RelayCommandEx<Renewal>(() =>
            {
                // A null id is passed when no Renewal has been assigned.
                return RenewalManager.GetRenewalDetail(Renewal?.RenewalId);
            });
        }
    }
}
