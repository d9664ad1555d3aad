/*
 * Keeps a paged list of pending persons and lets the user open or reject one. Every load goes
 * through LoadListItems, which queries the service with the current SearchText and PageNumber and
 * appends each page. A search resets pagination first, so its results replace the list. Rejecting
 * takes two steps: ShowRejectDialogPopupCommand stores the person in CurrentPerson and opens a
 * confirmation popup, and ConnectRejectCommand then removes that person through the service. A
 * "PendingPersonRemove" event from elsewhere also drops the matching entry by external id.
 */
using ZalleVia.Core;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;
using Autofac;
using FFImageLoading.Transformations;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalleVia.Modules.Persons
{
    public class PendingPersonsViewModel : BaseViewModel, IListPagination
    {
        private ObservableRangeCollection<PersonListDto> persons;

        private string SearchText { get; set; }
        /// <summary>
        /// Holds the person chosen by the accept or reject popup command. ConnectReject reads it
        /// later, so it must be set before the confirm command runs.
        /// </summary>
        private PersonListDto CurrentPerson { get; set; }

        // Public property to access the Persons list
        public ObservableRangeCollection<PersonListDto> Persons
        {
            get { return persons; }
            set
            {
                persons = value;
                OnPropertyChanged(nameof(Persons));
            }
        }
        public ICommand SearchCommand { get; set; }
        public ICommand ShowAcceptDialogPopupCommand { get; set; }
        public ICommand ConnectRejectCommand { get; set; }
        public ICommand ShowRejectDialogPopupCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand TabbedCommand { get; set; }


        private readonly IPersonService Service;

        public PendingPersonsViewModel(Page currentPage, IPersonService service) : base(currentPage)
        {
            Service = service;
            Persons = new ObservableRangeCollection<PersonListDto>();
            // Matches on ExternalId, so the event only needs the id. If no entry has that id,
            // nothing is removed and no toast is shown.
            Event.Subscribe<PersonApproveDto>("PendingPersonRemove", (PersonApproveDto user) =>
            {
                var removeItem = Persons.FirstOrDefault(c => c.ExternalId == user.CurrentProfileExternalId);
                if (removeItem != null)
                {
                    Persons.Remove(removeItem);
                    ShowSuccessToast(AppResources.PendingPersonsViewModel_KullanicininBaglantiIstegiOnaylandi, TimeSpan.FromSeconds(3));
                }
            });
            Init();
        }

        public async void Init()
        {
            InitCommands();
            await LoadData(true, true, LoadListItems);
        }

        public override void InitCommands()
        {
            SearchCommand = new Core.Base.CustomCommand(async (object e) =>
            {
                if (e is string searchText)
                {
                    // Pagination is reset and SearchText is set before loading, so LoadListItems
                    // requests the search from the first page.
                    StartSearch();
                    ResetPagination();
                    SearchText = searchText;
                    await LoadData(false, false, LoadListItems);
                    EndSearch();
                }
            });

            ShowAcceptDialogPopupCommand = new Core.Base.CustomCommand(async (object e) =>
            {
                if (e is PersonListDto person)
                {
                    // Open popups are closed before navigating, so none remain above the new page.
                    CurrentPerson = person;
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await NavigationManager.NavigateTo(new AssociatedPerson(CurrentPerson.ExternalId), true);
                }
            });

            ConnectRejectCommand = new Core.Base.CustomCommand(async (object e) =>
            {
                // Does nothing unless ShowRejectDialogPopupCommand or ShowAcceptDialogPopupCommand
                // has already stored a person.
                if (CurrentPerson != null)
                {
                    await CurrentPage.Navigation.PopAllPopupCustom();
                    await LoadData(true, false, ConnectReject);
                }
            });

            ShowRejectDialogPopupCommand = new Core.Base.CustomCommand(async (object e) =>
            {
                if (e is PersonListDto person)
                {
                    CurrentPerson = person;
                    // The popup reads ConnectRejectCommand and CancelCommand when this command
                    // runs. CancelCommand is assigned only further down, but it is set by the time
                    // the popup opens.
                    await ShowActionPopup(AppResources.PendingPersonsViewModel_OnayBekleyenKullanicininBaglanti,
                        AppResources.BaseViewModel_Evet,
                        AppResources.BaseViewModel_Hayir,
                        "InformationIcon.svg",
                        ConnectRejectCommand,
                        CancelCommand,
                        "",
                        "",
                        true,
                        true);
                }
            });

            CancelCommand = new Core.Base.CustomCommand(async () =>
            {
                await CurrentPage.Navigation.PopAllPopupCustom();
            });

            TabbedCommand = new Core.Base.CustomCommand(() =>
            {
            });

            base.InitCommands();
        }

        public async Task ConnectReject()
        {
            // The service call gets only the external id. The local list is changed only after the
            // call succeeds.
            var result = await Service.RemoveUser(new PersonApproveDto { CurrentProfileExternalId = CurrentPerson.ExternalId });
            await ControlServiceResult(result);

            if (result.Success)
            {
                await ShowInformationPopup("ApprovedIcon.svg", AppResources.PendingPersonsViewModel_KullanicininBaglantiIstegiReddedildi);
                // Removes by reference, so it works only while CurrentPerson is still the instance
                // held in Persons.
                Persons.Remove(CurrentPerson);
                Event.Send("DashboardRefresh");
            }
        }

        public async Task LoadListItems()
        {
            var result = await Service.GetPersonList(SearchText, PageNumber, true, false, false, false, false);
            await ControlServiceResult(result);
            if (result.Success)
            {
                // Updates the EndOfPage flag from the result, so paging can stop after the last
                // page.
                result.CheckIsLastPage(ref EndOfPage);
                // The search command runs this load between StartSearch and EndSearch. While
                // IsSearchRunning is true, the list is cleared so that search results replace the
                // old entries rather than extend them.
                if (IsSearchRunning)
                {
                    Persons.Clear();
                }
                Persons.AddRange(result.Data);
            }
        }

    }
}
