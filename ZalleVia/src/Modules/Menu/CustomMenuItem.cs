/*
 * Bindable data for one menu entry: icon SVG name, label, target page type, code, submenus and
 * package information.
 */
using System;
using System.Collections.Generic;

namespace ZalleVia.Modules.Menu
{
    public class CustomMenuItem : Core.Base.BindableBase
    {
        public string SvgName { get; set; }
        public string MenuName { get; set; }
        public Type PageType { get; set; }
        public string MenuCode { get; set; }
        public List<SubMenuItem> SubMenus { get; set; }
        public PackageInfo PackageInfo { get; set; }
    }
}
