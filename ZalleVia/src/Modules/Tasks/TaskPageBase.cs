/*
 * A page that builds a TaskPageViewModel from the given Autofac parameters and sets the authority
 * settings it inherits from BaseViewPage.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Tasks
{
	public class TaskPageBase : BaseViewPage
	{
		public TaskPageBase(params Autofac.TypedParameter[] parameters)
		{
			InitViewModel<TaskPageViewModel>(parameters);
		}
		/// <summary>
		/// Each read returns a new one-element array holding MenuAuthority's default value.
		/// </summary>
		public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

		public override string AuthorityCode => "TaskList";

		public override bool UseAuthorityControlTemplate => false;
	}
}
