/*
 * Builds sum-assured statistics from the user's policies. A static table maps four display
 * headings to pairs of SumAssuredType values. LoadData walks each heading, collects for each type
 * the policies that have a positive amount of it, and publishes one Model per heading with its
 * per-type SumAssured entries and a count of distinct policies. The parameterless LoadData fetches
 * the policies in the background and feeds them to the overload, and each SumAssured totals its
 * amounts only when Amount is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.Helpers;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Definition.Interfaces;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class SumAssuredViewModel : BaseViewModel
    {
        /// <summary>
        /// The keys are resource strings read once, when the type is first used, so they keep the
        /// culture active at that moment; two headings resolving to the same text would make the
        /// static constructor throw.
        /// </summary>
        private static readonly Dictionary<string, IEnumerable<SumAssuredType>> _sumAssuredGroups;
        private RelayCommandEx<IEnumerable<Policy>> _getPoliciesCommand;
        private PolicyManager _policyManager;

        public PolicyManager PolicyManager => _policyManager ??
                                              (_policyManager =
                                                  Microsoft.Practices.ServiceLocation.ServiceLocator.Current
                                                      .GetInstance<PolicyManager>());

        private IEnumerable<Model> _models;

        public IEnumerable<Model> Models
        {
            get { return _models; }
            set { Set(() => Models, ref _models, value); }
        }

        public IEnumerable<Policy> Policies { get; set; }

        static SumAssuredViewModel()
        {
            _sumAssuredGroups = new Dictionary<string, IEnumerable<SumAssuredType>>()
            {
                {
                    AppResources.Death, new List<SumAssuredType>()
                    {
                        SumAssuredType.AccidentDeath,
                        SumAssuredType.LifeDeath,
                    }
                },
                {
                    AppResources.MedicalExpenses, new List<SumAssuredType>()
                    {
                        SumAssuredType.AccidentMedicalExpenses,
                        SumAssuredType.OtherMedicalExpenses,
                    }
                },
                {
                    AppResources.TotalPermanentDisablement, new List<SumAssuredType>()
                    {
                        SumAssuredType.AccidentTPD,
                        SumAssuredType.LifeTPD,
                    }
                },
                {
                    AppResources.CriticalIllness, new List<SumAssuredType>()
                    {
                        SumAssuredType.EarlyCriticalIllness,
                        SumAssuredType.CriticalIllness,
                    }
                },
            };
        }

        public void LoadData(IEnumerable<Policy> policies)
        {
            var models = new List<Model>();
            foreach (var item in _sumAssuredGroups)
            {
                var sumAssuredList = new List<SumAssured>();
                var containedPolicies = new List<Policy>();
                foreach (var subItem in item.Value)
                {
                    // Lazy query: a policy qualifies when its single entry of this type has an
                    // Amount above zero. The query is re-evaluated each time the sequence is
                    // enumerated, here and again when Amount is read, and SingleOrDefault throws
                    // if a policy holds two entries of one type.
                    var policiesHavingSumAssuredType = policies.Where(arg =>
                        (arg.SumAssureds.SingleOrDefault(sumAssured => sumAssured.Type == subItem)?.Amount ?? 0) > 0);
                    foreach (var policy in policiesHavingSumAssuredType)
                    {
                        // A policy that has both types of one heading is counted once: A with
                        // AccidentDeath 10 and LifeDeath 20, plus B with LifeDeath 5, give Death a
                        // NumberOfPolicy of 2.
                        if (!containedPolicies.Contains(policy))
                        {
                            containedPolicies.Add(policy);
                        }
                    }

                    sumAssuredList.Add(new SumAssured
                    {
                        Name = GetSumAssuredName(subItem),
                        Type = subItem,
                        Policies = policiesHavingSumAssuredType,
                    });
                }

                models.Add(new Model
                {
                    Name = item.Key,
                    SumAssured = sumAssuredList,
                    NumberOfPolicy = containedPolicies.Count,
                });
            }

            Models = models;
        }

        /// <summary>
        /// Returns a short label for a type within its heading; types outside the switch get null.
        /// </summary>
        private string GetSumAssuredName(SumAssuredType type)
        {
            switch (type)
            {
                case SumAssuredType.AccidentMedicalExpenses:
                case SumAssuredType.AccidentTPD:
                case SumAssuredType.AccidentDeath:
                    return AppResources.Accident;
                case SumAssuredType.LifeTPD:
                case SumAssuredType.LifeDeath:
                    return AppResources.Life;
                case SumAssuredType.EarlyCriticalIllness:
                    return AppResources.EarlyStage;
                case SumAssuredType.CriticalIllness:
                    return AppResources.CriticalIllness;
                case SumAssuredType.OtherMedicalExpenses:
                    return AppResources.Other;
                default:
                    return null;
            }
        }

        protected override void InitCommands()
        {
            base.InitCommands();
            _getPoliciesCommand = new RelayCommandEx<IEnumerable<Policy>>(() =>
            {
                // Blocks the worker thread for 500 ms before fetching.
                System.Threading.Tasks.Task.Delay(500).Wait();
                return PolicyManager.GetMyPoliciesFromServer();
            });
        }

        public void LoadData()
        {
            _getPoliciesCommand.ExecuteAsync(policies => { LoadData(policies); });
        }

        /// <summary>
        /// Drops the loaded data before the base cleanup, so the view model holds no policy lists
        /// afterward.
        /// </summary>
        public override void Cleanup()
        {
            Policies = null;
            Models = null;
            base.Cleanup();
        }

        /// <summary>
        /// One row per heading; NumberOfPolicy counts distinct policies, not the sum of its
        /// entries' policy counts.
        /// </summary>
        public class Model : ISumAssuredStatistic
        {
            public string Name { get; set; }
            public int NumberOfPolicy { get; set; }
            public IEnumerable<ISumAssuredDetailStatistic> SumAssured { get; set; }
        }

        public class SumAssured : ISumAssuredDetailStatistic
        {
            public string Name { get; set; }
            public SumAssuredType Type { get; set; }
            public IEnumerable<Policy> Policies { get; set; }

            /// <summary>
            /// Sums each listed policy's amount for this Type: amounts of 100 and 50 give 150, and
            /// null Policies gives 0. Every listed policy must have exactly one entry of this Type,
            /// which holds for lists built by LoadData.
            /// </summary>
            public double Amount => Policies?
                .Select(policy => policy.SumAssureds)
                .Sum(sumAssureds => sumAssureds.SingleOrDefault(sumAssured => sumAssured.Type == Type).Amount) ?? 0d;
        }
    }
}
