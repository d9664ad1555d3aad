/*
 * Page hosting SearchVehicleBrandViewModel, built from the passed Autofac named parameters; it
 * sets no navigation restrictions, an empty authority code and no authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.SearchModals
{
  public class SearchVehicleBrandBase : BaseViewPage
  {
    public SearchVehicleBrandBase(params NamedParameter[] param)
    {
      InitViewModel<SearchVehicleBrandViewModel>(param);
    }

    public override MenuAuthority[] UnauthorizedTypesForNavigation => null;

    public override string AuthorityCode => string.Empty;

    public override bool UseAuthorityControlTemplate => false;
  }
}
