/*
 * Renders a beneficiary summary card made of a count line, an OxyPlot pie chart and a two-column
 * legend grid. The constructor builds the plot view and the legend adapter once, and callers then
 * bind the card in one of two modes. UpdateData takes the whole beneficiary list: it shows "label:
 * count", draws one slice per beneficiary that has product statistics, and lists every beneficiary
 * in the legend. UpdateBeneficary takes one beneficiary, hides the label, shows its title, and
 * charts and lists its product categories. Every chart build replaces the PlotView's model
 * outright rather than editing existing slices.
 */
namespace Zalvenia.ElreRio.Droid.Screens
{
    using Android.Graphics;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Text.Style;
    using Android.Views;
    using Android.Widget;
    using Dorveza.Droid.Helpers;
    using OxyPlot;
    using OxyPlot.Series;
    using OxyPlot.Xamarin.Android;
    using Zalvenia.ElreRio.Core.Models;
    using Zalvenia.ElreRio.Core.Resources;
    using Zalvenia.ElreRio.Droid.Helper;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Color = Android.Graphics.Color;

    public class BeneficiaryViewHolder : RecyclerView.ViewHolder
    {
        #region Private Fields

        /// <summary>
        /// Created in InitControls and nested inside the beneficiaries_chart frame; both chart
        /// builders assign its Model.
        /// </summary>
        private PlotView _plotBeneficiariesView;
        /// <summary>
        /// Shared by both binding modes: each binding replaces its Items wholesale and then calls
        /// NotifyDataSetChanged.
        /// </summary>
        private PortfolioLegendAdapter _portfolioLegendAdapter;

        #endregion Private Fields

        #region Private Properties

        /// <summary>
        /// Each view property runs FindViewById on first access and caches the result in its
        /// backing field below.
        /// </summary>
        protected FrameLayout BeneficiariesChartView => this._beneChartView ?? (this._beneChartView = this.ItemView.FindViewById<FrameLayout>(Resource.
            Id.beneficiaries_chart));
        protected AppCompatTextView NumberOfBeneficiaries => this._tvNumberOfBeneficiary ?? (this._tvNumberOfBeneficiary = this.ItemView.FindViewById<AppCompatTextView>(
            Resource.Id.tvNumberOfBeneficiaries));
        protected AppCompatTextView LabelNumberOfBeneficiaries => this._lblNumberOfBeneficiary ?? (this._lblNumberOfBeneficiary = this.ItemView.FindViewById<AppCompatTextView>(Resource.Id.
            labelForBeneficiaries));
        protected RecyclerView LegendBeneRecylerView => this._legendBeneRecylerView ?? (this._legendBeneRecylerView = this.ItemView.FindViewById<RecyclerView>(Resource.
            Id.legendBeneficiaries));

        private FrameLayout _beneChartView;
        private AppCompatTextView _tvNumberOfBeneficiary;
        private AppCompatTextView _lblNumberOfBeneficiary;
        private RecyclerView _legendBeneRecylerView;

        #endregion Private Properties

        /// <summary>
        /// Must run here, because both update methods use the plot view and the legend adapter that
        /// InitControls creates.
        /// </summary>
        public BeneficiaryViewHolder(View view) : base(view)
        {
            this.InitControls();
        }

        #region Ulti Methods

        public void UpdateData(List<DashboardBeneficiary> beneficiaries)
        {
            // A null list leaves the card untouched; an empty list shows a count of 0 with an
            // empty chart and legend.
            if (beneficiaries != null)
            {
                #region Setup Number of beneficiaries

                // Undoes the Gone set by UpdateBeneficary, since the same holder can be bound in
                // either mode.
                this.LabelNumberOfBeneficiaries.Visibility = ViewStates.Visible;

                var numberOfBeneficiaries = beneficiaries.Count;

                var fullText = $"{AppResources.Beneficiaries}: {numberOfBeneficiaries}";
                // The + 2 below skips the colon and space, so the grey span covers just the count:
                // a 13-character label with 12 beneficiaries gives 17 characters and a span from
                // 15 to 17. #80000000 is ARGB, so the colour is black at alpha 0x80, about half
                // opacity.
                var spannable = new SpannableString(fullText);

                //number normal just set black color
                spannable.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")),
                    AppResources.Beneficiaries.Length + 2, fullText.Length, 0);

                // Configured main colour converted at full alpha (255).
                var numberColor = ColorUtils.FromHex(App.Instance.Configs.MainColor1, 255);

                spannable.SetSpan(new ForegroundColorSpan(numberColor),
                    fullText.Length - 1, fullText.Length, SpanTypes.InclusiveExclusive);

                this.NumberOfBeneficiaries.TextFormatted = spannable;


                #endregion Setup Number of beneficiaries

                // The chart filters this list, so it can have fewer slices than the legend has
                // rows.
                this.UpdateBeneficiaryChartView(beneficiaries);

                #region Setup Legend

                // Legend rows reuse the product summary type, with the policy count in
                // NumberOfPolicy and the display name in ProductCategory; an "Applicant" is shown
                // as LabelMe, everyone else by full name.
                var legends = new List<DashboardProductSummary>();

                foreach (var bene in beneficiaries)
                {
                    var numberOfPolicy = this.GetNumberOfPolicy(bene);

                    legends.Add(new DashboardProductSummary
                    {
                        NumberOfPolicy = (int)numberOfPolicy,
                        ProductCategory = "Applicant".Equals(bene.Beneficiary.OtherRelationshipRole)
                            ? AppResources.LabelMe : bene.Beneficiary.FullName,
                    });
                }

                this._portfolioLegendAdapter.Items = legends;
                this._portfolioLegendAdapter.NotifyDataSetChanged();

                #endregion Setup Legend
            }
        }

        /// <summary>
        /// Sums NumberOfPolicy over the product statistics, treating null as 0, so counts of 3,
        /// null and 2 give 5. Only a null statistics list falls back to the beneficiary's own
        /// NumberOfPolicy; an empty list gives 0.
        /// </summary>
        private double GetNumberOfPolicy(DashboardBeneficiary beneficiary)
        {
            double numberOfPolicy = 0;

            if (beneficiary.ProductCategoryStatistics != null)
            {
                beneficiary.ProductCategoryStatistics.ForEach(obj =>
                {
                    numberOfPolicy += obj.NumberOfPolicy ?? 0;
                });
            }
            else
            {
                numberOfPolicy = beneficiary.NumberOfPolicy ?? 0;
            }

            return numberOfPolicy;
        }

        /// <summary>
        /// Single-beneficiary mode: the number view holds the beneficiary's title rather than a
        /// count.
        /// </summary>
        public void UpdateBeneficary(DashboardBeneficiary beneficiary)
        {
            if (beneficiary != null)
            {
                #region Setup Data

                this.LabelNumberOfBeneficiaries.Visibility = ViewStates.Gone;

                this.NumberOfBeneficiaries.Text = beneficiary.Title;

                if (beneficiary.ProductCategoryStatistics != null)
                {
                    this.UpdateBeneficaryChart(beneficiary.ProductCategoryStatistics);

                    #region Setup Legend

                    // The legend lists every category, including those with zero policies that the
                    // chart leaves out.
                    this._portfolioLegendAdapter.Items = beneficiary.ProductCategoryStatistics;
                    this._portfolioLegendAdapter.NotifyDataSetChanged();

                    #endregion Setup Legend                
                }

                #endregion Setup Data
            }
        }

        #endregion Ulti Methods

        #region Private Methods

        /// <summary>
        /// Slice colours are picked by index in the filtered list, so a beneficiary's colour
        /// depends on how many earlier beneficiaries were dropped.
        /// </summary>
        private void UpdateBeneficiaryChartView(List<DashboardBeneficiary> beneficiaries)
        {
            var plotModel = new PlotModel
            {
                TextColor = OxyColors.Transparent
            };

            // No outline, a full 360-degree circle starting at angle 0, inside labels at 0.6 of
            // the radius, and selection turned off.
            var pieSeries = new PieSeries
            {
                StrokeThickness = 0,
                InsideLabelPosition = 0.6,
                AngleSpan = 360,
                StartAngle = 0,
                Selectable = false
            };

            var benes = beneficiaries.Where(arg => arg.ProductCategoryStatistics != null && arg.ProductCategoryStatistics.Count > 0).ToList();

            for (int i = 0; i < benes.Count; i++)
            {
                var name = string.Empty;
                var bene = benes[i];

                // Role "Other" falls back to OtherRelationshipRole, with "Applicant" shown as
                // LabelYou. A missing role leaves the name empty.
                if ("Other".Equals(bene.Beneficiary.RelationshipRole))
                {
                    name = "Applicant".Equals(bene.Beneficiary.OtherRelationshipRole) ?
                            AppResources.LabelYou : bene.Beneficiary.OtherRelationshipRole;
                }
                else
                {
                    name = bene.Beneficiary.RelationshipRole;
                }

                var numberOfPolicy = this.GetNumberOfPolicy(bene);
                // The "#,###" format groups thousands, so 1234 shows as "1,234"; a sum of 0 prints
                // as an empty string.
                pieSeries.Slices.Add(new PieSlice($"{name} - {numberOfPolicy.ToString("#,###")}", numberOfPolicy)
                {
                    IsExploded = true,
                    Fill = ChartHelper.ChartColor[i]
                });
            }

            plotModel.Series.Add(pieSeries);
            _plotBeneficiariesView.Model = plotModel;
        }

        /// <summary>
        /// Categories whose NumberOfPolicy is null or 0 fail the &gt; 0 test and get no slice.
        /// Labels drop the text " Insurance", so "Life Insurance" with 3 policies reads "Life - 3";
        /// a null category name leaves " - 3".
        /// </summary>
        private void UpdateBeneficaryChart(List<DashboardProductSummary> productsSumary)
        {
            var plotModel = new PlotModel
            {
                TextColor = OxyColors.Transparent
            };

            var pieSeries = new PieSeries
            {
                StrokeThickness = 0,
                InsideLabelPosition = 0.6,
                AngleSpan = 360,
                StartAngle = 0,
                Selectable = false
            };

            var items = productsSumary.Where(arg => arg.NumberOfPolicy > 0);
            for (int i = 0; i < items.Count(); i++)
            {
                var entry = items.ElementAt(i);
                var numberOfPolicy = entry.NumberOfPolicy ?? 0;

                pieSeries.Slices.Add(new PieSlice($"{entry.ProductCategory?.Replace(" Insurance", "")} - {numberOfPolicy.ToString("#,###")}", numberOfPolicy)
                {
                    IsExploded = true,
                    Fill = ChartHelper.ChartColor[i]
                });
            }

            plotModel.Series.Add(pieSeries);
            _plotBeneficiariesView.Model = plotModel;
        }

        private void InitControls()
        {
            #region Portfolio Distribution

            this._plotBeneficiariesView = new PlotView(Android.App.Application.Context);
            this.BeneficiariesChartView.AddView(_plotBeneficiariesView);

            #region Setup Legend

            var layoutManager = new Android.Support.V7.Widget.GridLayoutManager(Android.App.Application.Context, 2);
            this.LegendBeneRecylerView.SetLayoutManager(layoutManager);
            // SetPadding takes pixels, so the 50 above and below is not scaled by screen density.
            this.LegendBeneRecylerView.SetPadding(0, 50, 0, 50);

            this._portfolioLegendAdapter = new PortfolioLegendAdapter();
            this.LegendBeneRecylerView.SetAdapter(_portfolioLegendAdapter);
            this.LegendBeneRecylerView.AddItemDecoration(new SpaceItemDecoration(10));

            #endregion Setup Legend

            #endregion Portfolio Distribution
        }

        #endregion Private Methods
    }
}
