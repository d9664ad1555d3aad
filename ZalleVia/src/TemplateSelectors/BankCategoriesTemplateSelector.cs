/*
 * Chooses a row template for bank category lists. Items that are not VoucherCategories, and
 * non-footer categories, get NormalTemplate. Footer categories get one of the two footer
 * templates, picked by their IsOpened flag.
 */
using ZalleVia.Modules.Bank;
using Xamarin.Forms;

namespace ZalleVia.TemplateSelectors
{
    public class BankCategoriesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NormalTemplate { get; set; }
        public DataTemplate FooterOpenedTemplate { get; set; }
        public DataTemplate FooterClosedTemplate { get; set; }
        /// <summary>
        /// Each property is returned exactly as set, so any left unassigned comes back as null.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item == null || !(item is VoucherCategories category))
                return NormalTemplate;

            if (category.IsFooter)
            {
                if (category.IsOpened) return FooterClosedTemplate;
                return FooterOpenedTemplate;
            }

            return NormalTemplate;
        }
    }
}
