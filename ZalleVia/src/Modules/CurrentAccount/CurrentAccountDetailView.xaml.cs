/*
 * Code-behind for a current-account detail page: the constructor passes the account DTO and block
 * DTO to the base class as Autofac typed parameters, then loads the compiled XAML.
 */
using ZalleVia.Core.View;
using ZalleVia.Core.ViewModel;
using ZalleVia.Entities;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.CurrentAccount
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentAccountDetailView : BaseCurrentAccountDetail
    {
        public CurrentAccountDetailView(CurrentAccountListDto dto,BlocksDto Block)
          : base(new TypedParameter(typeof(CurrentAccountListDto), dto),
                new TypedParameter(typeof(BlocksDto),Block))
        {
            InitializeComponent();
        }
    }
}
