/*
 * A top-level view model with three commands, each created on first access. Each command navigates
 * without a parameter to one fixed screen: product categories, the policy list or the quote
 * request guideline.
 */
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace Zalvenia.ElreRio.Core.ViewModels
{
    public class ElreRioViewModel: BaseViewModel
    {
        RelayCommand _navigateToProductCategories;
        RelayCommand _navigateToPolicyList;
        RelayCommand _navigateToGuildeLineQuoteRequest;
        
        /// <summary>
        /// The constructor adds nothing; all setup comes from BaseViewModel.
        /// </summary>
        public ElreRioViewModel()
        {
        }
        public RelayCommand NavigateToProductCategories
        {
            get
            {
                return _navigateToProductCategories ?? (_navigateToProductCategories = new RelayCommand(() =>
                {                    
                    Navigator.NavigateTo((int)ScreenKey.ProductCategories);
                }));
            }
        }

        public RelayCommand NavigateToPolicyList
        {
            get
            {
                return _navigateToPolicyList ?? (_navigateToPolicyList = new RelayCommand(() =>
                {
                    Navigator.NavigateTo((int)ScreenKey.PolicyList);
                }));
            }
        }



        /// <summary>
        /// Same lazy pattern as the two commands above, in expression-bodied form.
        /// </summary>
        public RelayCommand NavigateToGuideLineQuoteRequest => _navigateToGuildeLineQuoteRequest ?? (_navigateToGuildeLineQuoteRequest = new RelayCommand(() => Navigator.NavigateTo((int)ScreenKey.QuoteRequestGuideline)));
    }
}
