/*
 * Ties the new pool value page to NewPoolValueViewModel, passing the Autofac parameters to
 * BaseContentPage.
 */
using Autofac;

namespace ZalleVia.Modules.PoolValues
{
    public class NewPoolValuePageBase : BaseContentPage<NewPoolValueViewModel>
	{
        public NewPoolValuePageBase(params TypedParameter[] parameters) : base(parameters) { }
    }
}
