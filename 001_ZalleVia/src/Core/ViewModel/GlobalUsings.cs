// The view models import MvvmHelpers, which has its own BaseViewModel; they all mean this one.
global using BaseViewModel = ZalleVia.Core.ViewModel.BaseViewModel;
