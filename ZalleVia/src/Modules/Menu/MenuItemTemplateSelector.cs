/*
 * Picks the template for each row of a menu list, giving entries that have submenus a header
 * template and every other entry the plain item template.
 */
using Xamarin.Forms;

namespace ZalleVia.Modules.Menu
{
    public class MenuItemTemplateSelector : DataTemplateSelector
    {
        #region Properties

        public DataTemplate MenuItemTemplate { get; set; }
        public DataTemplate MenuItemWithHeaderTemplate { get; set; }

        #endregion Properties

        #region Methods
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var menu = item as CustomMenuItem;
            // A non-null SubMenus list picks the header template even when it is empty, while a
            // null item or one that is not a CustomMenuItem falls back to MenuItemTemplate.
            if (menu is not null && menu.SubMenus is not null)
                return MenuItemWithHeaderTemplate;
            else
                return MenuItemTemplate;
        }

        #endregion Methods
    }
}
