/*
 * Android container setup whose registration step only calls the shared AppSetup base
 * registration.
 */
using Acr.UserDialogs;
using ZalleVia.DS;
using ZalleVia.IOC;
using Autofac;

namespace ZalleVia.Droid.IOC
{
    public class DroidAppSetup : AppSetup
    {

        protected override void RegisterDependencies(ContainerBuilder cb)
        {
            base.RegisterDependencies(cb);
        }
    }
}
