/*
 * Code-behind for a compiled XAML ticket list layout, where each constructor sets up the base
 * first and then loads the XAML.
 */
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Ticket
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TicketListLayout : TicketListLayoutBase
    {
        public TicketListLayout() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The flag is wrapped in an Autofac TypedParameter, so it is matched by its bool type
        /// rather than by parameter name.
        /// </summary>
        public TicketListLayout(bool isNotAssigned) : base(new TypedParameter(typeof(bool), isNotAssigned))
        {
            InitializeComponent();
        }
    }
}
