/*
 * Base classes for RecyclerView view holders. The plain one keeps the last model passed to
 * UpdateData and a Navigator. The view-model variant creates a TViewModel in its constructor and
 * hands it the holder's Navigator whenever either one is replaced.
 */
using System.Linq.Expressions;
using Android.Support.V7.Widget;
using Android.Views;
using Dorveza.Core.Interfaces.Views;
using Dorveza.Core.ViewModels;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Helpers;
using Microsoft.Practices.ServiceLocation;

namespace Dorveza.Droid.Views
{
    public abstract class BaseViewHolder<TModel, TViewModel> : BaseViewHolder<TModel> where TViewModel : BaseViewModel, new()
    {
        private TViewModel _viewModel;

        public TViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    // Only reached if ViewModel was set to null after construction, since the
                    // constructor assigns a new instance.
                    SetViewModel(ServiceLocator.Current.GetInstance<TViewModel>());
                }

                return _viewModel;
            }
            set => SetViewModel(value);
        }

        private void SetViewModel(TViewModel viewModel)
        {
            if (viewModel != _viewModel)
            {
                _viewModel = viewModel;
                if (_viewModel != null)
                    _viewModel.Navigator = Navigator;
            }
        }

        public override INavigator Navigator { get => base.Navigator; set{
                base.Navigator = value;
                // The getter resolves a view model when none is set, so this pushes the navigator
                // to an existing or newly resolved instance.
                if (ViewModel != null) {
                    ViewModel.Navigator = value;
                }
            }
        }

        public BaseViewHolder(View view) : base(view)
        {
            // The base constructor has run but Navigator is still null here, so the new view model
            // gets a null navigator until Navigator is set.
            ViewModel = new TViewModel();
        }
    }

    public abstract class BaseViewHolder<TModel> : RecyclerView.ViewHolder
    {
        protected TModel _model;

        public virtual INavigator Navigator { get; set; }

        public BaseViewHolder(View view) : base(view)
        {
        }

        public virtual void UpdateData(TModel model)
        {
            _model = model;
        }
    }
}
