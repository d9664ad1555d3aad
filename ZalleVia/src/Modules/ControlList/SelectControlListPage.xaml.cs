/*
 * Xamarin.Forms page for choosing a control list, with its XAML compiled at build time; it hands
 * the control point id, current selection and optional callback to its base class as Autofac named
 * parameters.
 */
using System;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.ControlList.Models;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.ControlList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectControlListPage : SelectControlListPageBase
    {
        /// <summary>
        /// When no callback is given, onSelectAction is forwarded as null.
        /// </summary>
        public SelectControlListPage(string controlPointId,
                                    ControlListDto selectedControlList,
                                    Action<string, ControlListDto> onSelectAction = null)
                                    : base(new NamedParameter("controlPointId", controlPointId),
                                    new NamedParameter("selectedControlList", selectedControlList),
                                    new NamedParameter("onSelectAction", onSelectAction))
        {
            // Runs after the base constructor has received the parameters.
            InitializeComponent();
        }
    }

}
