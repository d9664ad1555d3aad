/*
 * View model for a campaign detail page. On construction it builds its commands, then loads the
 * campaign for the given id through the special-offer service and sets the button's colour, text
 * and visibility from the result. IsVideoPreparing is true while the load runs and also serves as
 * a busy flag for playback, so the play command does nothing until loading ends. The register
 * command opens the promo URL, goes back, shows the campaigns list or opens registration,
 * depending on the campaign's status and the navigation stack's depth. The play command looks up a
 * YouTube video's muxed streams and plays one in a modal page.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Service;
using ZalleVia.Core.ViewModel;
using ZalleVia.Globalization;
using ZalleVia.Modules.SpecialOffers.Models;
using ZalleVia.Modules.WebView;
using ZalleVia.Utility;
using Autofac;
using System;
using System.Linq;
using System.Threading.Tasks;
using YoutubeExplode;
using YoutubeExplode.Videos;
using YoutubeExplode.Videos.Streams;
using Xamarin.Forms;
using System.Windows.Input;
using Xamarin.Essentials;
using Manager.CustomControls;

namespace ZalleVia.Modules.SpecialOffers
{
    public class CampaignDetailPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Identifies the campaign to fetch; it is set once in the constructor and passed to the
        /// service by GetCampaignDetail.
        /// </summary>
        readonly string CampaignId;
        string _buttonText;
        public string ButtonText
        {
            get => _buttonText;
            set
            {
                _buttonText = value;
                OnPropertyChanged(nameof(ButtonText));
            }
        }
        bool _isButtonVisible;
        public bool IsButtonVisible
        {
            get => _isButtonVisible;
            set
            {
                _isButtonVisible = value;
                OnPropertyChanged(nameof(IsButtonVisible));
            }
        }
        Color _buttonColor;
        public Color ButtonColor
        {
            get => _buttonColor;
            set
            {
                _buttonColor = value;
                OnPropertyChanged(nameof(ButtonColor));
            }
        }
        CampaignDetailDto _currentCampaign;
        public CampaignDetailDto CurrentCampaign
        {
            get => _currentCampaign;
            set
            {
                _currentCampaign = value;
                OnPropertyChanged(nameof(CurrentCampaign));
            }
        }
        bool _isVideoPreapering;
        public bool IsVideoPreparing
        {
            get => _isVideoPreapering;
            set
            {
                _isVideoPreapering = value;
                OnPropertyChanged(nameof(IsVideoPreparing));
            }
        }
        readonly ISpecialOfferService Service;
        public ICommand CopyCodeCommand { get; set; }
        public ICommand RegisterCommand { get; set; }
        public ICommand PlayVideoCommand { get; set; }

        public CampaignDetailPageViewModel(string campaignId, ISpecialOfferService service, Page currentPage) : base(currentPage)
        {
            Service = service;
            CampaignId = campaignId;
            // Init is async void and is not awaited, so the constructor returns before the data
            // arrives.
            Init();
        }

        public async void Init()
        {
            InitCommands();
            // Empty placeholder, so bindings and commands read a non-null campaign until the load
            // replaces it.
            CurrentCampaign = new CampaignDetailDto();
            IsVideoPreparing = true;
            // Keeping IsVideoPreparing true around the load makes PlayVideoCommand return early
            // until the campaign, and its VideoUrl, is in place.
            await LoadData(true, true,
                GetCampaignDetail);
            IsVideoPreparing = false;
            // This runs after the load whether or not it succeeded. On failure the button is set
            // up from the empty placeholder.
            SetUIElementByCampaign();
        }

        public override void InitCommands()
        {
            CopyCodeCommand = new CustomCommand(async () =>
              {
                  await Clipboard.SetTextAsync(CurrentCampaign.PromoCode);
                  ShowSuccessToast(AppResources.CampaignDetailPageViewModel_PanoyaKopyalandi, TimeSpan.FromSeconds(3));
              });

            RegisterCommand = new CustomCommand(async () =>
              {
                  var formDto = new CampaignFormDto()
                  {
                      ExternalId = CurrentCampaign.ExternalId,
                      Image = CurrentCampaign.Image,
                      ImageUrl = CurrentCampaign.ImageUrl,
                      Title = CurrentCampaign.Title,
                      Type = CurrentCampaign.Type
                  };

                  // A used campaign with a promo URL opens that URL in a web view instead of the
                  // registration page.
                  if (CurrentCampaign.HasPromoUrl && CurrentCampaign.Status == CampaignStatus.Used)
                  {
                      await NavigationManager.NavigateTo(new WebViewPage(CurrentCampaign.PromoUrl, CurrentCampaign.Title), true);
                      return;
                  }

                  // Campaigns used before are sent back or to a campaign list. Registration is
                  // reached only when the campaign was not used before, or when the main page is
                  // not a NavigationPage.
                  if (CurrentCampaign.IsUsedBefore)
                  {
                      var nav = Application.Current.MainPage as NavigationPage;
                      if (nav != null)
                      {
                          var stackCount = nav.CurrentPage.Navigation.NavigationStack.Count;

                          if (stackCount < 2)
                          {
                              await NavigationManager.GoBack();
                              return;
                          }
                          else
                          {
                              // The page just below the current one. For example, with a stack of
                              // 3 pages this is index 1.
                              var prevPage = nav.CurrentPage.Navigation.NavigationStack[stackCount - 2];

                              // A depth of exactly 4 always opens a fresh campaigns page, even
                              // when the previous page is already one.
                              if (stackCount == 4)
                              {
                                  await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.All), true);
                              }
                              else if (prevPage is CampaignsPage)
                              {
                                  await NavigationManager.GoBack();
                              }
                              else
                              {
                                  await NavigationManager.NavigateTo(new CampaignsPage(CampaignMarketingType.All), true);
                              }
                          }
                          return;
                      }
                  }

                  await NavigationManager.NavigateTo(new CampaignRegisterPage(formDto), true);
              });

            PlayVideoCommand = new CustomCommand(async () =>
            {
                // Ignores taps while the initial load or an earlier playback request is still in
                // progress.
                if (IsVideoPreparing)
                {
                    return;
                }

                IsVideoPreparing = true;

                try
                {
                    var youtube = new YoutubeClient();
                    var video = await youtube.Videos.GetAsync(CurrentCampaign.VideoUrl);

                    var videoPlayer = new VideoPlayer();

                    var videoPage = new ContentPage
                    {
                        Content = videoPlayer,
                        BackgroundColor = Color.Black
                    };

                    var manifest = await youtube.Videos.Streams.GetManifestAsync(video.Id);
                    // Prefers a muxed stream labelled "360p" and otherwise takes the first muxed
                    // stream. If there are none, no page is shown.
                    var streamInfo = manifest.GetMuxedStreams().FirstOrDefault(x => x.VideoQuality.Label == "360p") ?? manifest.GetMuxedStreams().FirstOrDefault();
                    if (streamInfo != null)
                    {
                        videoPlayer.Source = VideoSource.FromUri(streamInfo.Url);
                        await NavigationManager.PushModalAsync(videoPage, true);
                        // The flag is cleared only when the player page disappears. On iOS the
                        // modal is also popped from this handler.
                        videoPage.Disappearing += async (s, e) =>
                        {
                            IsVideoPreparing = false;
                            if (Device.RuntimePlatform == Device.iOS)
                                await NavigationManager.PopModalAsync();
                        };
                    }
                }
                catch (Exception ex)
                {
                    // Clears the flag so the command can run again, then rethrows the exception.
                    Console.WriteLine(ex);
                    IsVideoPreparing = false;
                    throw;
                }
            });
        }

        public void SetUIElementByCampaign()
        {
            // HasPromoUrl chooses between the two fixed colours.
            ButtonColor = CurrentCampaign.HasPromoUrl ? Color.FromHex("#FF9500") : Color.FromHex("#00A5DF");
            ButtonText = GetButtonText();
            // The button is hidden only when a promo code exists and the promo URL is empty. For
            // example, code "A1" with no URL hides it, and an empty code shows it.
            IsButtonVisible = !(!string.IsNullOrEmpty(CurrentCampaign.PromoCode) && string.IsNullOrEmpty(CurrentCampaign.PromoUrl));
        }

        public string GetButtonText()
        {
            // NotUsed always gets the first text. For any other status, the text depends on
            // whether a promo URL exists.
            if (CurrentCampaign.Status == CampaignStatus.NotUsed)
            {
                return AppResources.CampaignDetailPageViewModel_KampanyadanYararlan;
            }
            else
            {
                return !CurrentCampaign.HasPromoUrl
                    ? AppResources.CampaignDetailPageViewModel_DigerKampanyalaraGozat
                    : AppResources.CampaignDetailPageViewModel_KoduKullan;
            }
        }

        public async Task GetCampaignDetail()
        {
            ServiceResult<CampaignDetailDto> result = await Service.GetCampaignDetail(CampaignId);
            // CurrentCampaign is replaced only on success, so after a failure it keeps its
            // previous value.
            await ControlServiceResult(result);
            if (result.Success)
            {
                CurrentCampaign = result.Data;
            }
        }
    }
}
