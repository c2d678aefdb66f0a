using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Dorveza.Core.Helpers;
using Dorveza.Droid.Helpers;
using Dorveza.Droid.Views;
using Dorveza.iOS.Helpers;
using FFImageLoading;
using FFImageLoading.Transformations;
using GalaSoft.MvvmLight.Helpers;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;
using Zalvenia.ElreRio.Core;
using Zalvenia.ElreRio.Core.Helpers;
using Zalvenia.ElreRio.Core.Models;
using Zalvenia.ElreRio.Core.Resources;
using Zalvenia.ElreRio.Core.ViewModels;
using Zalvenia.ElreRio.Droid.Helper;
using Zalvenia.ElreRio.Droid.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Color = Android.Graphics.Color;
using Math = System.Math;

namespace Zalvenia.ElreRio.Droid.Screens
{
    /// <summary>
    /// Dashboard sub-tab. Rebuilds the portfolio pie chart, rating, policy count, premium and
    /// renewal whenever the view model's portfolio changes, and rebinds the beneficiary list
    /// separately.
    /// </summary>
    public class MyDashboardFragment : BaseFragment<MyDashboardViewModel>, ISubTabPage
    {
        PortfolioLegendAdapter _portfolioAdapter;
        BeneficiaryAdapter _beneficiararisAdapter;

        PlotView _plotPortfolioView;
        List<DashboardProductSummary> _portfolioData;

        protected FrameLayout ChartView => _chartView ?? (_chartView = FindViewById<FrameLayout>(Resource.Id.chart_view));

        protected FrameLayout BeneficiariesChartView => _beneChartView ?? (_beneChartView = FindViewById<FrameLayout>(Resource.Id.bene_chart_view));
        FrameLayout _chartView, _beneChartView;

        protected RecyclerView LegendPortfolioRecylerView => _legendPortfolioRecylerView ?? (_legendPortfolioRecylerView = FindViewById<RecyclerView>(Resource.Id.legendPortfolioList));
        RecyclerView _legendPortfolioRecylerView;

        protected RecyclerView BeneRecylerView => _beneRecyclerView ?? (_beneRecyclerView = FindViewById<RecyclerView>(Resource.Id.beneRecyclerView));
        RecyclerView _beneRecyclerView;

        protected AppCompatTextView NumberOfProduct => _tvNumberSum ?? (_tvNumberSum = FindViewById<AppCompatTextView>(Resource.Id.tvNumberSum));
        AppCompatTextView _tvNumberSum;

        protected AppCompatTextView NextRenewal => _tvNextRenewal ?? (_tvNextRenewal = FindViewById<AppCompatTextView>(Resource.Id.tvNextRenewalPolicy));
        AppCompatTextView _tvNextRenewal;

        protected AppCompatImageButton ButtonViewAll => _btnViewAll ?? (_btnViewAll = FindViewById<AppCompatImageButton>(Resource.Id.btnViewAll));
        AppCompatImageButton _btnViewAll;

        protected AppCompatTextView ProductName => _tvProductName ?? (_tvProductName = FindViewById<AppCompatTextView>(Resource.Id.tvProductName));
        AppCompatTextView _tvProductName;

        protected AppCompatTextView ServiceBy => _serviceBy ?? (_serviceBy = FindViewById<AppCompatTextView>(Resource.Id.tvServicedBy));
        AppCompatTextView _serviceBy;

        protected AppCompatTextView Point => _tvPoint ?? (_tvPoint = FindViewById<AppCompatTextView>(Resource.Id.tvPoint));
        AppCompatTextView _tvPoint;

        protected AppCompatTextView PointText => _tvPointText ?? (_tvPointText = FindViewById<AppCompatTextView>(Resource.Id.tvPointText));
        AppCompatTextView _tvPointText;

        protected RatingBar RatingBar => _ratingBar ?? (_ratingBar = FindViewById<RatingBar>(Resource.Id.ratingBar));
        RatingBar _ratingBar;

        protected AppCompatTextView Premium => _tvPremium ?? (_tvPremium = FindViewById<AppCompatTextView>(Resource.Id.tvPremium));
        AppCompatTextView _tvPremium;

        protected SwipeRefreshLayout SwipeRefreshLayout => _refreshLayout ?? (_refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.refreshLayout));

        SwipeRefreshLayout _refreshLayout;

        protected override int LayoutResource => Resource.Layout.my_dashboard;

        protected override void OnCreatedView(LayoutInflater inflater)
        {
            InitControls();
        }

        protected override void SetBindings()
        {
            this.SetBinding(() => ViewModel.DashboardPorfolio).WhenSourceChanges(() =>
            {
                // A null portfolio leaves the previous chart and info on screen, and the refresh
                // spinner is stopped only by RequestingEnded.
                if (ViewModel.DashboardPorfolio != null)
                {
                    _portfolioData = ViewModel.DashboardPorfolio.ListProductSummary;
                    UpdatePortfolioChartView();
                    UpdatePortfolioInfo();
                    // The adapter gets the same list reference as _portfolioData, so the legend
                    // and the chart stay in the same order.
                    _portfolioAdapter.Items = ViewModel.DashboardPorfolio.ListProductSummary;
                    _portfolioAdapter.NotifyDataSetChanged();
                    SwipeRefreshLayout.Refreshing = false;
                }
            }).AttachTo(_bindings);

            this.SetBinding(() => ViewModel.DashboardBeneficiaries).WhenSourceChanges(() =>
            {
                if (ViewModel.DashboardBeneficiaries != null)
                {
                    _beneficiararisAdapter.DashboardBeneficiaries = ViewModel.DashboardBeneficiaries;
                    _beneficiararisAdapter.NotifyDataSetChanged();
                    SwipeRefreshLayout.Refreshing = false;
                }
            }).AttachTo(_bindings);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            SwipeRefreshLayout.Refresh += OnRefresh;
            // Stops the spinner when a request ends even if no new data arrives, for example on
            // failure. Without it the spinner could stay on.
            ViewModel.RequestingEnded += OnRefreshingEnded;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            SwipeRefreshLayout.Refresh -= OnRefresh;
            ViewModel.RequestingEnded -= OnRefreshingEnded;
        }

        private void OnRefreshingEnded()
        {
            SwipeRefreshLayout.Refreshing = false;
        }

        void OnRefresh(object sender, EventArgs e)
        {
            ViewModel.GetDashboardFromServiceCommand.Execute(null);
        }

        void InitControls()
        {
            var manager = new GridLayoutManager(Activity, 2);
            LegendPortfolioRecylerView.SetLayoutManager(manager);
            LegendPortfolioRecylerView.AddItemDecoration(new SpaceItemDecoration(10));
            _portfolioAdapter = new PortfolioLegendAdapter();
            _beneficiararisAdapter = new BeneficiaryAdapter();
            LegendPortfolioRecylerView.SetPadding(0, 50, 0, 50);
            LegendPortfolioRecylerView.SetAdapter(_portfolioAdapter);

            var beneLayoutManager = new LinearLayoutManager(Activity);
            BeneRecylerView.SetLayoutManager(beneLayoutManager);
            BeneRecylerView.SetAdapter(_beneficiararisAdapter);

            ButtonViewAll.Click += (sender, e) =>
            {
                ViewModel.NavigateToProductCategories.Execute(null);
            };

            // Spinner colours: the main colour twice, then the line colour.
            this.SwipeRefreshLayout.SetColorSchemeColors(
                App.Instance.Configs.MainColor1,
                App.Instance.Configs.MainColor1,
                Resource.Color.line_color);
        }

        private void UpdatePortfolioInfo()
        {
            var totalProduc = _portfolioData == null ? 0 : _portfolioData.Count;
            // Null items and null counts contribute nothing to the sum. A total of 0 or 1 uses the
            // singular template.
            var numberOfPolicies = _portfolioData?.Sum(arg => arg?.NumberOfPolicy) ?? 0;
            string numberOfPoliciesTemplate;
            if(numberOfPolicies < 2)
            {
                numberOfPoliciesTemplate = string.Format(AppResources.DashboardNumberOfPolicyTemplateSingular, numberOfPolicies);
            }
            else
            {
                numberOfPoliciesTemplate = string.Format(AppResources.DashboardNumberOfPolicyTemplatePlural, numberOfPolicies);
            }
            var totalPremiumCount = 0.0;
            if(_portfolioData != null)
                foreach (var item in _portfolioData)
                {
                    // Unlike the count above, this loop dereferences each item, so a null entry in
                    // the list would throw here.
                    totalPremiumCount += item.TotalPremium;
                }
            var premiumString = string.Format(AppResources.DashboardTotalPremiumTemplate, AppResources.LabelPremiumPaid, totalPremiumCount.ToString("N2"));
            SetNumberOfPolicies(numberOfPoliciesTemplate, numberOfPolicies);
            SetPremiumString(premiumString);
            UpdateNextRenewal(ViewModel.DashboardPorfolio?.Policy);
        }

        private void UpdatePortfolioChartView()
        {
            // A new PlotView is created on every update and the container is cleared first. In the
            // empty case the new view is never added, so the chart area stays blank.
            _plotPortfolioView = new PlotView(global::Android.App.Application.Context);
            ChartView.RemoveAllViews();

            if (_portfolioData != null && _portfolioData.Count > 0)
            {
                var layoutParams = new ViewGroup.LayoutParams(Resources.GetDimensionPixelSize(Resource.Dimension.portfolioSummaryChart), Resources.GetDimensionPixelSize(Resource.Dimension.portfolioSummaryChart));
                _plotPortfolioView.LayoutParameters = layoutParams;

                // Transparent text hides the slice labels drawn on the chart. Categories are shown
                // in the legend list instead.
                var model = new PlotModel { TextColor = OxyColors.Transparent };

                // Update rating
                UpdateRating();

                var pieSeries = new PieSeries
                {
                    StrokeThickness = 0.0,
                    InsideLabelPosition = 0.6,
                    AngleSpan = 360,
                    StartAngle = 0,
                };
                pieSeries.Selectable = false;
                // Drops categories with no policies so that no zero-angle slices are drawn.
                // Colours are indexed by position in this filtered list, so ChartHelper.ChartColor
                // must have at least as many entries as there are non-empty categories.
                var sumProduct = _portfolioData.Where(arg => arg.NumberOfPolicy != null && arg.NumberOfPolicy > 0).ToList();
                for (int idx = 0; idx < sumProduct.Count; idx++)
                {
                    var item = sumProduct[idx];

                    var count = item.NumberOfPolicy.GetValueOrDefault();

                    // Removes " " plus the localized insurance word from the category name to
                    // shorten the slice label, for example "Motor Insurance - 2" becomes "Motor -
                    // 2".
                    pieSeries.Slices.Add(new PieSlice(string.Format("{0} - {1}", item.ProductCategory.Replace(" " + AppResources.Insurance, ""), count), count)
                    {
                        IsExploded = true,
                        Fill = ChartHelper.ChartColor[idx],
                    });
                }

                model.Series.Add(pieSeries);
                _plotPortfolioView.Model = model;
                ChartView.AddView(_plotPortfolioView);
            }
            else
            {
                // Clear plot
                _plotPortfolioView.Model = new PlotModel();
                RatingBar.Rating = 0;
                Point.Text = "0";
                PointText.Text = string.Empty;
            }
        }

        void UpdateRating()
        {
            var numberOfPolicies = _portfolioData?.Sum(arg => arg?.NumberOfPolicy) ?? 0;
            var rate = 0.0f;

            // Policies map to stars like this: 0 gives 0, 1 gives 1, 2 to 4 give n + 0.5 (3 gives
            // 3.5), and 5 or more give 5.
            switch (numberOfPolicies)
            {
                case 0:
                    rate = 0;
                    break;
                case 1:
                    rate = 1;
                    break;
                case 2:
                case 3:
                case 4:
                    rate = (float)numberOfPolicies + 0.5f;
                    break;
                default:
                    rate = 5;
                    break;
            }

            RatingBar.Rating = rate;
            Point.Text = rate.ToString();
            // Any non-zero rating shows the "Good" caption. A zero rating leaves it empty.
            PointText.Text = Math.Abs(rate) > 0 ? AppResources.Good : string.Empty;
        }

        void UpdateNextRenewal(NearestExpiredPolicy policy)
        {
            if(policy != null)
            {
                ProductName.Text = string.Format(AppResources.DashboardCompanyPolicyNumberTemplate, policy.InsurerName, policy.CompanyPolicyNumber);
                var expiryText = string.Format(AppResources.LabelNextRenewal, policy.ExpiryDate.ConvertToExpiryText());
                var servedByText = string.Format(AppResources.LabelServicedBy, policy.AgentFirstname + " " + policy.AgentLastname);

                NextRenewal.Text = expiryText;
                var coloredString = new SpannableString(servedByText);
                coloredString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")), 0, servedByText.Length, (SpanTypes)0);
                var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
                // Colours from three characters before the end of the bare label, which assumes
                // the label ends in a three-character placeholder such as "{0}" that the agent
                // name replaces. The span always runs to the end of the formatted text.
                coloredString.SetSpan(new ForegroundColorSpan(color), AppResources.LabelServicedBy.Length - 3, servedByText.Length, SpanTypes.InclusiveExclusive);

                ServiceBy.TextFormatted = coloredString;

            }
            else
            {
                ProductName.Text = AppResources.NoPolicy;
                NextRenewal.Text = string.Format(AppResources.LabelNextRenewal, "--.--");
                ServiceBy.Text = string.Format(AppResources.LabelServicedBy, "--.--");
            }
        }

        void SetNumberOfPolicies(string numberOfPoliciesTemplate, int numberOfPolicies)
        {
            var coloredString = new SpannableString(numberOfPoliciesTemplate);
            coloredString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")), 0, numberOfPoliciesTemplate.Length, (SpanTypes)0);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            var startPos = 7;
            // The highlight runs from index 7 for as many characters as the count has digits, so
            // 12 policies colours indices 7 to 9. It assumes both plural and singular templates
            // put the number at index 7.
            var endPos = numberOfPolicies.ToString().Length + startPos;
            coloredString.SetSpan(new ForegroundColorSpan(color), startPos, endPos, SpanTypes.InclusiveExclusive);
            NumberOfProduct.TextFormatted = coloredString;
        }

        void SetPremiumString(string premium)
        {
            var coloredString = new SpannableString(premium);
            coloredString.SetSpan(new ForegroundColorSpan(Color.ParseColor("#80000000")), 0, premium.Length, (SpanTypes)0);
            var color = ColorUtils.FromHex(App.Instance.Configs.MainColor1);
            // The highlight starts where the label text would end in the formatted string, so it
            // assumes the premium template begins with the label placeholder.
            coloredString.SetSpan(new ForegroundColorSpan(color), AppResources.LabelPremiumPaid.Length, premium.Length, SpanTypes.InclusiveExclusive);
            Premium.TextFormatted = coloredString;
        }

        public void OnVisible()
        {
        }

        /// <summary>
        /// Draws the chart and info from whatever data is currently held, so the screen fills or
        /// clears straight away. The bindings redraw it once the command updates DashboardPorfolio.
        /// </summary>
        public void OnLoadData()
        {
            ViewModel.GetDashboardCommand.Execute(null);
            UpdatePortfolioChartView();
            UpdatePortfolioInfo();
        }
    }

    /// <summary>
    /// Adds the same fixed gap on all four sides of every item, so adjacent items end up two gaps
    /// apart.
    /// </summary>
    public class SpaceItemDecoration : RecyclerView.ItemDecoration
    {
        private int _space;

        public SpaceItemDecoration(int space)
        {
            _space = space;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Left = _space;
            outRect.Right = _space;
            outRect.Top = _space;
            outRect.Bottom = _space;
        }
    }
}
