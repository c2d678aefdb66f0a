/*
 * Builds read-only summary views for answered questions. It deserializes each question's JSON
 * answer list and shows only the entries marked as chosen. GetDetailsView picks a builder by
 * question type. Vehicle answers become a SectionView holding one inflated vehicle layout, while
 * property and beneficiary answers become DetailItemView lists of addresses or titles. Every view
 * is created on the shared BaseActivity.Instance context, so that activity must exist before any
 * call, and unhandled types yield null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Droid.Views;
using Newtonsoft.Json;
using Zalvenia.ElreRio.Core.Definition.Enums;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using Zalvenia.ElreRio.Droid.Views.QuoteRequest;

namespace Zalvenia.ElreRio.Droid.Screens
{
    public class InsuranceItemFactory : IInsuranceItemFactory
    {
        public virtual View GetDetailsView(QA question)
        {
            switch (question.Type)
            {
                case QAType.VehicleOption:
                    return CreateVehicleSection(question.AnswerJson);

                case QAType.HouseOption:
                    return CreatePropertySection(question.AnswerJson);

                case QAType.BeneficiaryOption:
                    return CreateBeneficiariesSection(question);

                default: return null;
            }
        }

        private Android.Views.View CreateVehicleSection(string json)
        {
            var vehicleAnswerJson = JsonConvert.DeserializeObject<List<VehicleAnswerJson>>(json);
            // SingleOrDefault gives null when no vehicle is chosen, which makes this method return
            // null, and it throws when more than one entry is chosen.
            var itemsJon = vehicleAnswerJson.SingleOrDefault(arg => arg.IsChosen);

            if (itemsJon == null)
            {
                return null;
            }


            var sectionView = new SectionView(BaseActivity.Instance);
            sectionView.Title = AppResources.Vehicles;
            // The section is display-only here, so its right button is hidden.
            sectionView.RightButton.Visibility = ViewStates.Gone;

            var contentView = LayoutInflater.From(BaseActivity.Instance).Inflate(Resource.Layout.adapter_item_vehicle, null, false);
            var plateNumber = contentView.FindViewById<AppCompatTextView>(Resource.Id.textView_vehicle_PlateNumber);
            plateNumber.SetDetailStyle();
            plateNumber.Text = itemsJon.Detail.PlateNumber;
            var vehicleModel = contentView.FindViewById<AppCompatTextView>(Resource.Id.textView_vehicle_VehicleModel);
            vehicleModel.SetSubDetailStyle();
            // Model comes before make, so model "Corolla" and make "Toyota" show as "Corolla
            // Toyota".
            vehicleModel.Text = $"{itemsJon.Detail.VehicleModel} {itemsJon.Detail.VehicleMake}";

            sectionView.ContentView = contentView;

            return sectionView;
        }

        private Android.Views.View CreatePropertySection(string json)
        {
            var propertyAnswerJson = JsonConvert.DeserializeObject<List<PropertyAnswerJson>>(json);

            // Only chosen properties are listed, each shown by its first address line; if none are
            // chosen, the list is empty but the section is still returned.
            var items = propertyAnswerJson.Where(arg => arg.IsChosen).Select(arg => arg.Detail.Address1);

            var sectionView = new DetailItemView(BaseActivity.Instance);
            sectionView.Title = AppResources.Properties;
            sectionView.SetItems(items);

            return sectionView;
        }

        private Android.Views.View CreateBeneficiariesSection(QA question)
        {
            var beneficiaryAnswerJson = JsonConvert.DeserializeObject<List<BeneficiaryAnswerJson>>(question.AnswerJson);
            var items = beneficiaryAnswerJson.Where(arg => arg.IsChosen).Select(arg => arg.Detail.Title);

            var sectionView = new DetailItemView(BaseActivity.Instance);

            // Exact, case-sensitive comparison: only a title of exactly "Beneficiary" gets the
            // insured label. Any other title, including null, gets the travelling-beneficiaries
            // label.
            if (question.Title == "Beneficiary")
            {
                sectionView.Title = AppResources.WhoIsInsured;
            }
            else
            {
                sectionView.Title = AppResources.BeneficiariesWhoTravelling;
            }

            sectionView.SetItems(items);
            return sectionView;
        }

        private Android.Views.View CreateBeneficiariesWhoNotTravellingSection(string json)
        {
            var beneficiaryNotTravellingAnswerJson = JsonConvert.DeserializeObject<List<BeneficiaryAnswerJson>>(json);
            var items = beneficiaryNotTravellingAnswerJson.Where(arg => arg.IsChosen).Select(arg => arg.Detail.Title);

            var sectionView = new DetailItemView(BaseActivity.Instance);
            sectionView.Title = AppResources.BeneficiariesWhoNotTravelling;
            sectionView.SetItems(items);

            return sectionView;
        }
    }
}
