using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZalleVia.Globalization;
using ZalleVia.Models.TmaModels.Builder;
using ZalleVia.Models.TmaModels.Result;
using ZalleVia.Modules.Bank.ModalPages.Sections.Filters;
using ZalleVia.Managers;
using ZalleVia.CustomControls;
using System.Runtime.CompilerServices;

namespace ZalleVia.Modules.Bank
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankCategories : BankCategoriesBase
    {
        bool  isBusy;
        string nodeText;

        /// <summary>
        /// The footer action button in the XAML names this handler through Clicked, so it must keep
        /// this name and signature for the page to compile.
        /// </summary>
        void ActionButton_Clicked(System.Object sender, System.EventArgs e)
        {
        }
    }
}
