/*
 * A view model that lists unpaid invoices page by page, filtered by an optional start and end
 * date. The constructor builds the collection and date properties, then Init wires the commands,
 * loads the first page and only afterwards adds the date comparison rule. The filter and reset
 * commands raise IsFilterRunning around their loads, so LoadListItems replaces the list instead of
 * appending to it. After each successful load, the total and the currency are recomputed from the
 * whole collection.
 */
namespace ZalleVia.Modules.UnpaidInvoices
{
    using ZalleVia.Core;
    using ZalleVia.Core.Base;
    using ZalleVia.Core.Service;
    using ZalleVia.Core.Validation;
    using ZalleVia.Core.Validation.Rules;
    using ZalleVia.Globalization;
    using ZalleVia.Modules.UnpaidInvoices;
    using ZalleVia.Utility;
    using MvvmHelpers;
    using Rg.Plugins.Popup.Extensions;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xamarin.Forms;

    public class UnpaidInvoiceViewModel : ZalleVia.Core.ViewModel.BaseViewModel , IListPagination
    {
        private FilterPopup FilterPopup;

        /// <summary>
        /// Shown until the first successful load overwrites it. A load that leaves the list empty
        /// sets it to null.
        /// </summary>
        private string currency = "TL";

        private ObservableRangeCollection<UnpaidInvoiceDto> _unpaidInvoices;

        private double totalInvoiceAmount;

        private readonly IUnpaidInvoiceService Service;

        /// <summary>
        /// While true, LoadListItems clears the collection before adding the fetched page. Only the
        /// filter and reset commands set it.
        /// </summary>
        private bool IsFilterRunning { get; set; }

        public ValidatableProperty<DateTime?> InternalStartDate { get; set; }

        public ValidatableProperty<DateTime?> InternalEndDate { get; set; }

        public ObservableRangeCollection<UnpaidInvoiceDto> UnpaidInvoices
        {
            get
            {
                return _unpaidInvoices ;
            }
            set
            {
                _unpaidInvoices = value;
                OnPropertyChanged(nameof(UnpaidInvoices));
            }
        }

        public double TotalInvoiceAmount 
        {
            get
            {
                return totalInvoiceAmount;
            }
            set
            {
                totalInvoiceAmount = value;
                OnPropertyChanged(nameof(TotalInvoiceAmount));
            }
        }

        public string Currency 
        {
            get
            {
                return currency;
            }
            set
            {
                currency = value;
                OnPropertyChanged(nameof(Currency));
            }
        }

        public ICommand ResetFilterCommand { get; set; }

        public ICommand CancelPopupCommand { get; set; }

        public ICommand FilterListCommand { get; set; }

        public ICommand ShowFilterPopupCommand { get; set; }

        public UnpaidInvoiceViewModel(Page currentPage, IUnpaidInvoiceService service) : base(currentPage)
        {
            Service = service;
            UnpaidInvoices = new ObservableRangeCollection<UnpaidInvoiceDto>();
            InternalStartDate = new ValidatableProperty<DateTime?>(true, false);
            InternalEndDate = new ValidatableProperty<DateTime?>(false, false);
            Init();
        }

        /// <summary>
        /// Being async void, this returns to the constructor at the first await, so the constructor
        /// finishes before loading does and before the validation rule exists.
        /// </summary>
        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
            AddValidations();
        }

        public override void InitCommands()
        {
            ResetFilterCommand = new CustomCommand(async () =>
            {
                IsFilterRunning = true;
                InternalStartDate.Value = null;
                InternalEndDate.Value = null;
                // Restarts paging so the reload fetches the first page of the unfiltered list.
                ResetPagination();
                await LoadData(false, false, LoadListItems);
                await this.CurrentPage.Navigation.PopAllPopupCustom();
                // A fresh popup replaces the old one, so the next ShowFilterPopupCommand shows a
                // new instance rather than the one used before the reset.
                FilterPopup = new FilterPopup
                {
                    BindingContext = this
                };
                // Runs validation again with both dates null, so the shown validation state
                // matches the cleared fields.
                ValidateFields();
                IsFilterRunning = false;
            });

            CancelPopupCommand = new CustomCommand(async () =>
            {
                await this.CurrentPage.Navigation.PopAllPopupCustom();
            });

            FilterListCommand = new CustomCommand(async () =>
            {
                // With invalid dates nothing loads and the popup stays open.
                if (ValidateFields())
                {
                    IsFilterRunning = true;
                    ResetPagination();
                    await LoadData(false, false, LoadListItems);
                    await this.CurrentPage.Navigation.PopAllPopupCustom();
                    IsFilterRunning = false;
                }
            });

            ShowFilterPopupCommand = new CustomCommand(async () =>
            {
                // Created once and then reused, so the popup keeps its instance between openings
                // until a reset replaces it.
                if (FilterPopup == null)
                {
                    FilterPopup = new FilterPopup
                    {
                        BindingContext = this
                    };
                }

                // Any open popups are removed first, so the filter popup is pushed onto an empty
                // popup stack.
                await this.CurrentPage.Navigation.PopAllPopupCustom();
                await this.CurrentPage.Navigation.PushPopupAsync(FilterPopup);
            });

            base.InitCommands();
        }

        private void AddValidations()
        {
            // CompareValue starts as the start date at this moment and is then kept in step with
            // it by the callback below.
            DateTimeCompareRule<DateTime?> compareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.ToursFilterViewModel_BitisTarihiBaslangicTarihinden,
                CompareValue = InternalStartDate.Value,
            };

            // Assigning the callback replaces any callback set earlier on this property.
            InternalStartDate.ValueChangedCallBack = (e) =>
            {
                compareRule.CompareValue = e;
            };
            InternalEndDate.Validations.Add(compareRule);
        }

        public bool ValidateFields()
        {
            InternalStartDate.Validate();
            InternalEndDate.Validate();
            return InternalStartDate.IsValid && InternalEndDate.IsValid;
        }

        public async Task LoadListItems()
        {
            // PageNumber comes from the pagination state, which the filter commands reset before
            // loading.
            var result = await this.Service.GetUnpaidInvoices(InternalStartDate.Value, InternalEndDate.Value, PageNumber);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Updates EndOfPage from the result through the ref argument.
                result.CheckIsLastPage(ref EndOfPage);

                if (IsFilterRunning)
                {
                    this.UnpaidInvoices.Clear();
                }

                this.UnpaidInvoices.AddRange(result.Data);
                // Sums every loaded item, not only the new page. For example, a first page of 100
                // and 50 followed by a second page of 25 gives 175.
                TotalInvoiceAmount = this.UnpaidInvoices.Sum(c => c.Amount);
                // Takes the currency of the first item only, or null when the collection is empty.
                Currency = UnpaidInvoices.FirstOrDefault()?.Currency;

            }
        }
    }
}
