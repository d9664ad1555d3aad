/*
 * Code-behind for a page that passes a campaign form object to its base class, then builds its
 * compiled XAML.
 */
using ZalleVia.Modules.SpecialOffers.Models;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampaignRegisterPage : CampaignRegisterPageBase
    {
        /// <summary>
        /// Autofac matches a TypedParameter by type, so `campaign` fills any `CampaignFormDto`
        /// constructor argument resolved with this parameter.
        /// </summary>
        public CampaignRegisterPage(CampaignFormDto campaign) : base(new TypedParameter(typeof(CampaignFormDto), campaign))
        {
            InitializeComponent();
        }
    }
}
