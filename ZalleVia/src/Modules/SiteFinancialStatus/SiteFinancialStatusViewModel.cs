/*
 * View model for a financial status screen with three tabs: a list of safes, an income pie chart
 * and an expense pie chart. The constructor builds each tab's view and creates the data holders,
 * then Init passes the loaders to the base LoadData. SelectedTabItem and SelectedTabIndex describe
 * one selection and are kept in step by a PropertyChanged handler. A filter popup sets a month
 * count that is sent to both chart requests and reloads only the charts. StackingAreaValue is the
 * item type held in each chart's data.
 */
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Templates;
using ZalleVia.Templates.FilterPopup;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.Core.Base;
using ZalleVia.Core.ViewModel;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public class SiteFinancialStatusViewModel : BaseViewModel
    {
        /// <summary>
        /// Created on the first show of the filter and reused on later shows, so its bindings are
        /// set only once.
        /// </summary>
        private FilterPopup PopupFilter;

        private ObservableRangeCollection<SiteFinancialStatusDto> _safeList;
        public ObservableRangeCollection<SiteFinancialStatusDto> SafeList { get { return _safeList; } set { _safeList = value; OnPropertyChanged(nameof(SafeList)); } }

        public IList<FilterPopupItemDto> FilterItemSource { get; set; }

        /// <summary>
        /// Month count sent to both chart requests and shown in each chart's description; the
        /// default 3 is one of the values offered in FilterItemSource.
        /// </summary>
        private int lastSelectedFilterValue = 3;
        public int LastSelectedFilterValue { get { return lastSelectedFilterValue; } set { lastSelectedFilterValue = value; OnPropertyChanged(nameof(LastSelectedFilterValue)); } }
        private double totalBalance;
        public double TotalBalance { get { return totalBalance; } set { totalBalance = value; OnPropertyChanged(nameof(TotalBalance)); } }
        private string currency;
        public string Currency { get { return currency; } set { currency = value; OnPropertyChanged(nameof(Currency)); } }

        /// <summary>
        /// Created once in the constructor; GetIncomeDistributionChart replaces only its
        /// ChartSource, never the object itself.
        /// </summary>
        public PieChartSource _incomeChartSource;
        public PieChartSource IncomeChartSource { get { return _incomeChartSource; } set { _incomeChartSource = value; OnPropertyChanged(nameof(IncomeChartSource)); } }
        
        public PieChartSource _expenseChartSource;
        public PieChartSource ExpenseChartSource { get { return _expenseChartSource; } set { _expenseChartSource = value; OnPropertyChanged(nameof(ExpenseChartSource)); } }



        /// <summary>
        /// SelectedTabItem and SelectedTabIndex are two forms of the same selection;
        /// SiteFinancialStatusViewModel_PropertyChanged copies a change in either one to the other.
        /// </summary>
        public TabItem _selectedTabItem;
        public TabItem SelectedTabItem { get { return _selectedTabItem; } set { _selectedTabItem = value; OnPropertyChanged(nameof(SelectedTabItem)); } }
        public int _selectedTabIndex;
        public int SelectedTabIndex { get { return _selectedTabIndex; } set { _selectedTabIndex = value; OnPropertyChanged(nameof(SelectedTabIndex)); } }
        public List<TabItem> _tabItems;
        public List<TabItem> TabItems { get { return _tabItems; } set { _tabItems = value; OnPropertyChanged(nameof(TabItems)); } }
        public List<View> _tabContents;
        public List<View> TabContents { get { return _tabContents; } set { _tabContents = value; OnPropertyChanged(nameof(TabContents)); } }


        public ICommand ShowFilterPopupCommand { get; set; }
        public ICommand PopupFilterSelectedCommand { get; set; }

        private readonly ISiteFinancialStatusService StatusService;

        public SiteFinancialStatusViewModel(Page currentPage, ISiteFinancialStatusService service) : base(currentPage)
        {

            // Each option's Value and Key equal the month count it shows, so 6 displays "6 "
            // followed by the localized suffix.
            FilterItemSource = new List<FilterPopupItemDto>()
            {
                new FilterPopupItemDto(){DisplayText="1 "+ AppResources.SiteFinancialStatusViewModel_Aylik,Value =1,Key=1},
                new FilterPopupItemDto(){DisplayText="3 "+ AppResources.SiteFinancialStatusViewModel_Aylik,Value =3,Key=3},
                new FilterPopupItemDto(){DisplayText="6 "+ AppResources.SiteFinancialStatusViewModel_Aylik,Value =6,Key=6},
                new FilterPopupItemDto(){DisplayText="9 "+ AppResources.SiteFinancialStatusViewModel_Aylik,Value =9,Key=9},
                new FilterPopupItemDto(){DisplayText="12 "+ AppResources.SiteFinancialStatusViewModel_Aylik,Value =12,Key=12}
            };

            IncomeChartSource = new PieChartSource()
            {
                ChartTitle = AppResources.SiteFinancialStatusViewModel_GelirDagilimi
            };
            ExpenseChartSource = new PieChartSource()
            {
                ChartTitle = AppResources.SiteFinancialStatusViewModel_GiderDagilimi
            };


            TabItems = new List<TabItem>()
            {
                new TabItem(){Index=0,Title=AppResources.SiteFinancialStatusViewModel_Kasalar},
                new TabItem(){Index=1,Title=ZalleVia.Globalization.AppResources.SiteFinancialStatusViewModel_Gelir},
                new TabItem(){Index=2,Title=ZalleVia.Globalization.AppResources.SiteFinancialStatusViewModel_Gider}
            };

            // Entries follow the order of TabItems, so the content at position n belongs to the
            // tab whose Index is n.
            TabContents = new List<View>()
            {
                new SafesList(){BindingContext=this},
                GetIncomeDistributionView(),
                GetExpenseDistributionView()
            };

            // Subscribed before the first tab is selected so that the assignment below goes
            // through the sync handler; the first tab has Index 0, which equals the default index,
            // so nothing more changes.
            PropertyChanged += SiteFinancialStatusViewModel_PropertyChanged;
            SelectedTabItem = TabItems.FirstOrDefault();
            StatusService = service;

            // Must exist before Init runs, because LoadListItems appends to it; StatusService is
            // also set above for the same reason.
            SafeList = new ObservableRangeCollection<SiteFinancialStatusDto>();
            Init();
        }

        /// <summary>
        /// The inequality checks stop the two properties from updating each other endlessly. For
        /// example, setting SelectedTabIndex to 2 selects the tab with Index 2. That raises
        /// SelectedTabItem, whose Index already matches, so the chain ends there. Indexes outside 0
        /// to TabItems.Count - 1 are ignored.
        /// </summary>
        private void SiteFinancialStatusViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedTabItem) && SelectedTabItem != null)
            {
                if (SelectedTabIndex != SelectedTabItem.Index)
                    SelectedTabIndex = (SelectedTabItem.Index);
            }
            else if (e.PropertyName == nameof(SelectedTabIndex))
            {
                if (SelectedTabIndex < TabItems.Count && SelectedTabIndex >= 0)
                {
                    if (SelectedTabIndex != (SelectedTabItem.Index))
                        SelectedTabItem = TabItems.Where(x => x.Index == SelectedTabIndex).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Commands are built first, then the safes loader and both chart loaders are given to
        /// LoadData. It is async void and is started from the constructor without being awaited.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems, GetIncomeDistributionChart, GetExpenseDistributionChart);
        }

        public override void InitCommands()
        {
            // On the first use it binds the popup's items and tap command to this view model by
            // explicit source. It then closes any open popups before pushing this one, so it is
            // not stacked on another popup.
            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                if (PopupFilter == null)
                {
                    PopupFilter = new FilterPopup();
                    PopupFilter.CloseWhenBackgroundIsClicked = true;
                    PopupFilter.SetBinding(FilterPopup.ItemSourceProperty, new Binding("FilterItemSource", BindingMode.Default, null, null, null, this));
                    PopupFilter.SetBinding(FilterPopup.ItemTappedCommandProperty, new Binding("PopupFilterSelectedCommand", BindingMode.Default, null, null, null, this));
                }
                await CurrentPage.Navigation.PopAllPopupCustom(true);
                await CurrentPage.Navigation.PushPopupAsync(PopupFilter, true);
            });

            // Parameters that are not int are ignored. The month count is stored before loading
            // because both chart loaders read LastSelectedFilterValue. The safes list is not
            // fetched again, since it does not take the month count.
            PopupFilterSelectedCommand = new CustomCommand(async e =>
            {
                if (e is int)
                {
                    int value = (int)e;
                    LastSelectedFilterValue = value;
                    await LoadData(true, false, GetIncomeDistributionChart, GetExpenseDistributionChart);
                }
            });
            base.InitCommands();
        }

        /// <summary>
        /// The bindings have no source, so they resolve against whatever binding context the
        /// returned card gets. The description formats the month count, so 12 shows "12 " followed
        /// by the localized suffix. Both chart tabs use the same filter command.
        /// </summary>
        public View GetIncomeDistributionView()
        {
            var PieChart = new PieChartTemplete();
            PieChart.SetBinding(PieChartTemplete.ChartDescriptionProperty, new Binding("LastSelectedFilterValue", BindingMode.Default, null, null, "{0} "+ AppResources.SiteFinancialStatusViewModel_Aylik));
            PieChart.SetBinding(PieChartTemplete.ChartSourceProperty, new Binding("IncomeChartSource.ChartSource", BindingMode.Default));
            PieChart.SetBinding(PieChartTemplete.ChartTitleProperty, new Binding("IncomeChartSource.ChartTitle", BindingMode.Default));
            PieChart.SetBinding(PieChartTemplete.FilterPopupCommandProperty, new Binding("ShowFilterPopupCommand", BindingMode.Default));
            var returnView = new CardView()
            {
                InnerContent = PieChart,
            };
            return returnView;
        }

        /// <summary>
        /// Same as the income view, but bound to ExpenseChartSource.
        /// </summary>
        public View GetExpenseDistributionView()
        {
            var PieChart = new PieChartTemplete();
            PieChart.SetBinding(PieChartTemplete.ChartDescriptionProperty, new Binding("LastSelectedFilterValue", BindingMode.Default, null, null, "{0} "+ AppResources.SiteFinancialStatusViewModel_Aylik));
            PieChart.SetBinding(PieChartTemplete.ChartSourceProperty, new Binding("ExpenseChartSource.ChartSource", BindingMode.Default));
            PieChart.SetBinding(PieChartTemplete.ChartTitleProperty, new Binding("ExpenseChartSource.ChartTitle", BindingMode.Default));
            PieChart.SetBinding(PieChartTemplete.FilterPopupCommandProperty, new Binding("ShowFilterPopupCommand", BindingMode.Default));
            var returnView = new CardView()
            {
                InnerContent = PieChart,
            };
            return returnView;
        }

        public async Task LoadListItems()
        {
            // The result goes through ControlServiceResult first; the list changes only if the
            // call succeeded and returned data.
            var result = await StatusService.GetSafes();
            await ControlServiceResult(result);

            if (result.Data != null && result.Success)
            {
                // AddRange appends and does not clear, so a second call would add the safes to
                // those already listed.
                SafeList.AddRange(result.Data);
                // Total of every safe's balance; with an empty list it is 0 and Currency becomes
                // null. The currency is taken from the first safe only.
                TotalBalance = result.Data.Sum(c=>c.Balance);
                Currency =  result.Data.FirstOrDefault()?.Currency;
            }

        }

        public async Task GetIncomeDistributionChart()
        {
            // Requests income data for the last selected month count; on success a new collection
            // replaces the chart's data as a whole.
            var result = await StatusService.GetIncomeDistributionChart(LastSelectedFilterValue);
            await ControlServiceResult(result);

            if (result.Data != null && result.Success)
            {
                IncomeChartSource.ChartSource = new ObservableRangeCollection<StackingAreaValue>(result.Data);
            }
        }

        public async Task GetExpenseDistributionChart()
        {
            // Same as the income loader, but for expense data.
            var result = await StatusService.GetExpenseDistributionChart(LastSelectedFilterValue);
            await ControlServiceResult(result);

            if (result.Data != null && result.Success)
            {
                ExpenseChartSource.ChartSource = new ObservableRangeCollection<StackingAreaValue>(result.Data);
            }
        }


    }

    /// <summary>
    /// One slice of a pie chart; only Label and Value raise change notifications.
    /// </summary>
    public class StackingAreaValue : BindableBase
    {
        private string _label;
        public string Label
        {
            get { return _label; }
            set {
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        public string ValueLabel { get; set; }

        private double _value;
        public double Value
        {
            get { return _value; }
            set { _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Rebuilt on every read from Value and Currency with two decimals and group separators;
        /// for example, 1234.5 gives "1,234.50 TL" under a culture that uses a comma for grouping.
        /// </summary>
        public string Amount => string.Format("{0:#,0.00}", Value) + " " + Currency;

        public string Percentage { get; set; }
        /// <summary>
        /// Default currency suffix used by Amount unless a value is assigned.
        /// </summary>
        public string Currency { get; set; } = "TL";
    }

}
