/*
 * Page code-behind that hands a tour id to its base class, then builds the compiled XAML layout.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TourCompletePage : TourCompletePageBase
    {
        /// <summary>
        /// The Autofac TypedParameter matches by its string type, not by parameter name.
        /// </summary>
        public TourCompletePage(string tourId) : base(new[] { new TypedParameter(typeof(string), tourId) })
        {
            InitializeComponent();
        }
    }
}
