/*
 * Page base that builds a TaskListViewModel from the caller's parameters and sets the authority
 * settings the base view page reads.
 */
using ZalleVia.Core.View;
using Autofac;

namespace ZalleVia.Modules.Tasks
{
    public class TaskListPageBase : BaseViewPage
    {
        #region Constructor

        public TaskListPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<TaskListViewModel>(parameters);
        }

        #endregion

        #region Properties
        /// <summary>
        /// The Tenant menu authority is the one listed as not allowed to navigate here.
        /// </summary>
        public override Menu.MenuAuthority[] UnauthorizedTypesForNavigation => new Menu.MenuAuthority[] { Menu.MenuAuthority.Tenant };

        /// <summary>
        /// The authority code "TaskList" is given to the base page.
        /// </summary>
        public override string AuthorityCode => "TaskList";

        public override bool UseAuthorityControlTemplate => true;
        #endregion
    }
}
