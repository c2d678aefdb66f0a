/*
 * Backs the add-policy screen. GetData loads product types, premium types and, for Motor or
 * Property categories, the user's vehicles or properties, then turns them into the ordered QA list
 * the form shows. GetAgents fills Agents from local storage first and then from a sync.
 * SubmitPolicy uploads any attached files before sending the Policy with SelectedAgents and the
 * uploaded paths. ProductCategory must be set before GetData runs, since both the data command and
 * its callback read its Name. IsValidate is a separate check that reports the first failing rule
 * in a dialog and returns whether the Policy can be submitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorveza.Core.ViewModels;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Managers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Dorveza.Core.Helpers;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class AddPolicyViewModel : BaseViewModel
    {
        RelayCommandEx<List<Agent>> _getAgentsCommand;
        RelayCommandEx<List<Agent>> _syncAgentsCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _getDataCommand;
        private AgentManager _agentManager;
        private RelayCommandEx<bool> _submitPolicy;

        /// <summary>
        /// Managers are resolved from the service locator on first access and cached in their
        /// backing fields, so later reads reuse the same instance.
        /// </summary>
        public AgentManager AgentManager => _agentManager ??
                                               (_agentManager =
                                                   ServiceLocator.Current.GetInstance<AgentManager>());

        public PolicyManager PolicyManager => _policyManager ?? (_policyManager = ServiceLocator.Current.GetInstance<PolicyManager>());
        public VehicleManager VehicleManager => _vehicleManager ?? (_vehicleManager = ServiceLocator.Current.GetInstance<VehicleManager>());
        public PropertyManager PropertyManager => _propertyManager ?? (_propertyManager = ServiceLocator.Current.GetInstance<PropertyManager>());

        public ProductCategory ProductCategory { get; set; }
        public Policy Policy { get; set; } = new Policy();

        public string[] SelectedAgents { get; set; }
        /// <summary>
        /// Server paths of uploaded files. When this is already non-empty, submitting skips the
        /// upload and sends these paths as they are.
        /// </summary>
        public string[] Attachments { get; set; }

        /// <summary>
        /// Raw bytes of files picked on the form. AttachmentTypes is read by the same index, so
        /// entry i of each list describes the same file.
        /// </summary>
        public List<byte[]> AttachmentFiles { get; } = new List<byte[]>();

        public List<string> AttachmentTypes { get; } = new List<string>();

        private List<QA> _questions;
        private PolicyManager _policyManager;
        private VehicleManager _vehicleManager;
        private List<Agent> _agents;
        private PropertyManager _propertyManager;

        public List<QA> Questions
        {
            get { return _questions; }
            set { Set(() => Questions, ref _questions, value); }
        }

        public List<Agent> Agents
        {
            get { return _agents; }
            set { Set(() => Agents, ref _agents, value); }
        }

        public List<ProductType> ProductTypes { get; private set; }
        public List<Core.Models.PremiumType> PremiumTypes { get; private set; }
        public List<Vehicle> Vehicles { get; private set; }
        public List<Property> Properties { get; private set; }

        protected override void InitCommands()
        {
            base.InitCommands();
            // Reads agents from local storage only; GetAgents runs this before the sync command.
            _getAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.GetLocalAgents();
            });

            _syncAgentsCommand = new RelayCommandEx<List<Agent>>(() =>
            {
                return AgentManager.SyncAgentsData();
            });

            // Loads the lists that GetData turns into questions. Lists that don't apply to the
            // category are nulled or cleared, so data from an earlier category isn't reused.
            _getDataCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
            {
                // The Other category has no product types to fetch, and clearing the list makes
                // GetData fall back to a free-text Product Type question. For any other category
                // the lookup name is the category name plus " Insurance", so Motor becomes "Motor
                // Insurance".
                if (!ProductCategory.Name.Equals("Other"))
                {
                    ProductTypes = PolicyManager.GetProductType(ProductCategory.Name + " Insurance");
                }
                else
                {
                    ProductTypes?.Clear();
                }

                PremiumTypes = PolicyManager.GetPremiumTypes();

                if (ProductCategory.Name.Equals("Motor"))
                {
                    Vehicles = VehicleManager.GetVehicleListFromServer();
                }
                else
                {
                    Vehicles = null;
                }

                if (ProductCategory.Name.Equals("Property"))
                {
                    Properties = PropertyManager.GetPropertyListFromServer();
                }
                else
                {
                    Properties = null;
                }
            });

            // Returns whatever AddPolicy reports; SubmitPolicy uses that value to choose between
            // closing the screen and showing an error.
            _submitPolicy = new RelayCommandEx<bool>(() =>
            {
                // Uploads only when no paths exist yet. After one attempt Attachments holds the
                // uploaded paths, so a retry after a failed AddPolicy reuses them instead of
                // uploading again.
                if (Attachments == null || Attachments.Length == 0)
                {
                    if (AttachmentFiles != null && AttachmentFiles.Count > 0)
                    {
                        Attachments = new string[AttachmentFiles.Count];
                        // save attachments
                        for (int i = 0; i < AttachmentFiles.Count; ++i)
                        {
                            // Example: with three files and two types, the first two files use
                            // their given types and the third is uploaded as Image.
                            var attachmentType = AttachmentTypes != null && AttachmentTypes.Count > i ? AttachmentTypes[i] : "Image"; // fall back to Image when no type is given
                            var attachmentPath = PolicyManager.UploadImageFile("POLICY", AttachmentFiles[i], attachmentType);
                            Attachments[i] = attachmentPath;
                        }
                    }
                }

                return PolicyManager.AddPolicy(Policy, SelectedAgents, Attachments);
            });
        }

        public void GetData()
        {
            // The callback reads the lists the data command set. If vehicles or properties are
            // missing, it shows a dialog whose Close button leaves the screen, and the return
            // stops Questions from being built.
            _getDataCommand.ExecuteAsync(() =>
            {
                if (ProductCategory.Name.Contains("Motor"))
                {
                    if (Vehicles == null || Vehicles.Count == 0)
                    {
                        DialogService.ShowMessage("You must have at least one vehicle to add a policy", "Error",
                            "Close", () =>
                            {
                                Navigator.GoBack();
                                return;
                            });
                        return;
                    }
                }

                if (ProductCategory.Name.Contains("Property"))
                {
                    if (Properties == null || Properties.Count == 0)
                    {
                        DialogService.ShowMessage("You must have at least one property to add a policy", "Error",
                            "Close", () =>
                            {
                                Navigator.GoBack();
                                return;
                            });
                        return;
                    }
                }

                // Questions are added in display order. Premium Type appears only when premium
                // types exist, so without them every question after Premium moves up one place.
                var qs = new List<QA>();
                if (ProductTypes != null && ProductTypes.Count > 0)
                {
                    var jsonProductTypes = new List<SimpleAnswerJson>();
                    foreach (var type in ProductTypes)
                    {
                        var json = new SimpleAnswerJson();
                        json.Detail = new SimpleDetail();
                        json.Detail.Text = type.Name;
                        json.Detail.DetailId = type.Id.ToString();
                        // Only an option named exactly Others lets the user type a custom value.
                        if (type.Name.Equals("Others"))
                        {
                            json.Detail.Customizable = true;
                        }
                        jsonProductTypes.Add(json);
                    }
                    // Preselects the first option. Indexing is valid because ProductTypes had at
                    // least one entry.
                    jsonProductTypes[0].IsChosen = true;
                    var answerJson = JsonConvert.SerializeObject(jsonProductTypes);
                    qs.Add(new QA { Title = "Product Type", Type = QAType.BasicOption, IsSingleChoice = true, AnswerJson = answerJson });
                }
                else
                {
                    qs.Add(new QA { Title = "Product Type", Type = QAType.Text });
                }

                // Premium starts at zero, which IsValidate accepts because it rejects only
                // negative values.
                qs.Add(new QA { Type = QAType.TextNumeric, Title = "Premium", AnswerJson = "0" });

                if (PremiumTypes != null && PremiumTypes.Count > 0)
                {
                    var jsonPremiumTypes = new List<SimpleAnswerJson>();
                    foreach (var type in PremiumTypes)
                    {
                        var json = new SimpleAnswerJson();
                        json.Detail = new SimpleDetail();
                        json.Detail.Text = type.Name;
                        json.Detail.DetailId = type.Id.ToString();
                        jsonPremiumTypes.Add(json);
                    }
                    // Preselects the first premium type, in the same way as the product types.
                    jsonPremiumTypes[0].IsChosen = true;
                    var answerJson = JsonConvert.SerializeObject(jsonPremiumTypes);
                    qs.Add(new QA { Title = "Premium Type", Type = QAType.BasicOption, IsSingleChoice = true, AnswerJson = answerJson });
                }

                qs.Add(new QA { Type = QAType.Date, Title = "Starting From" });
                // Defaults the end date to one year from today minus one day, so the default
                // period ends the day before the anniversary.
                qs.Add(new QA { Type = QAType.Date, Title = "Ending", AnswerJson = DateTime.Now.Date.AddYears(1).AddDays(-1).ToString() });
                qs.Add(new QA { Type = QAType.Text, Title = "Product Name" });
                qs.Add(new QA { Type = QAType.Text, Title = "Insurer Name" });
                qs.Add(new QA { Type = QAType.Text, Title = "Policy Number" });
                qs.Add(new QA { Type = QAType.Attachments, Title = "Images Attachments" });
                qs.Add(new QA { Type = QAType.PDFAttachments, Title = "PDF Attachments" });
                qs.Add(new QA { Type = QAType.Notes, Title = "Notes" });


                // Replaces the whole list at once through the setter's Set call, which raises the
                // change notification for the form.
                Questions = qs;


            });
        }


        /// <summary>
        /// Uploads the attachments and sends the policy with the selected agents; the screen
        /// closes once the server has added it.
        /// </summary>
        public void SubmitPolicy()
        {
            _submitPolicy.ExecuteAsync(this, added =>
            {
                // On failure the screen stays open with the entered data, so the user can submit
                // again.
                if (added)
                {
                    Navigator.GoBack();
                }
                else
                {
                    DialogService.ShowMessage("Unable to submit policy", AppResources.Error);
                }
            });
        }

        public void GetAgents()
        {
            // When local agents exist, they are shown at once, and a sync then replaces them only
            // if it returns a non-empty list, so a failed or empty sync keeps the local ones. With
            // no local agents, the sync result is used as it is: null brings up the no-agent
            // dialog, while an empty list is stored without one.
            _getAgentsCommand.ExecuteAsync(obj =>
            {
                if (obj != null && obj.Count > 0)
                {
                    SetData(obj); // set data from local

                    _syncAgentsCommand.ExecuteAsync(updatedAgents =>
                    {
                        if (updatedAgents?.Count > 0)
                        {
                            SetData(updatedAgents);
                        }
                    });
                }
                else // load from online if agent is first time synched
                {
                    _syncAgentsCommand.ExecuteAsync(updatedAgents =>
                    {
                        SetData(updatedAgents);
                    });
                }
            });
        }

        private void SetData(List<Agent> data)
        {
            // Both the local and the synced results pass through here. The lock stops their Agents
            // assignments and the error dialog from running at the same time.
            lock (_locker)
            {
                if (data != null)
                {
                    Agents = data;
                }
                else
                {
                    DialogService.ShowError("You must have at least one agent to add a policy", AppResources.Error,
                        AppResources.ButtonOK,
                        () =>
                        {
                            Navigator.GoBack();
                            return;
                        });
                }
            }
        }

        public bool IsValidate()
        {
            // Every rule must hold: a product id and product type are set, Premium is zero or
            // more, the PremiumType value is non-negative, and the end date is strictly after the
            // start.
            if (ProductCategory != null && !string.IsNullOrEmpty(ProductCategory.ProductId) && Policy != null && !string.IsNullOrEmpty(Policy.ProductType) && Policy.Premium >= 0 && (int)Policy.PremiumType >= 0 && Policy.ExpiryDate > Policy.StartDate)
            {
                return true;
            }
            else
            {
                // The specific checks run in order, so a negative premium is reported even when
                // the dates are also wrong. Any other failure, such as an empty product type, gets
                // the generic message.
                if (Policy.Premium < 0)
                {
                    DialogService.ShowMessage("The Premium field is incorrect format.", "Error");
                    return false;
                }

                if (Policy.ExpiryDate <= Policy.StartDate)
                {
                    DialogService.ShowMessage("End date is invalid.", "Error");
                    return false;
                }

                DialogService.ShowMessage("Please input required fields.", "Error");
                return false;
            }

        }
    }
}
