/*
 * Declares a page compiled from XAML that passes an optional communication type and person to its
 * base class as Autofac typed parameters, or passes nothing. Each constructor builds the XAML
 * after the base constructor returns.
 */
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Communication
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationView : CommunicationViewBase
    {
        /// <summary>
        /// Both arguments may be omitted (None and null). Each is wrapped with its declared type,
        /// not its parameter name.
        /// </summary>
        public CommunicationView(ZalleVia.Modules.Persons.CommunicationType IsCommunicationType = Persons.CommunicationType.None
            , ZalleVia.Modules.Persons.Models.PersonListDto Person = null)
            : base(new Autofac.TypedParameter(typeof(ZalleVia.Modules.Persons.CommunicationType), IsCommunicationType),
                  new Autofac.TypedParameter(typeof(ZalleVia.Modules.Persons.Models.PersonListDto), Person))
        {
            InitializeComponent();
        }

        public CommunicationView()
          : base()
        {
            InitializeComponent();
        }
    }
}
