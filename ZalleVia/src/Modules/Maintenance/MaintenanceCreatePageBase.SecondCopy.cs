/*
 * Ties the maintenance creation page to MaintenanceCreateViewModel, handing the Autofac parameters
 * unchanged to its ContentBasePage base.
 */
using Autofac;

namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceCreatePageBase : ContentBasePage<MaintenanceCreateViewModel>
    {
        public MaintenanceCreatePageBase(params TypedParameter[] parameters)
         : base(parameters)
        {
        }
    }
}
