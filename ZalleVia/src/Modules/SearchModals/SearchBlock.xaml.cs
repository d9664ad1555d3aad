/*
 * Compiled-XAML search view; its optional callback goes to the base as an Autofac named parameter.
 */
using System;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SearchModals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchBlock : SearchBlockBase
    {
        public SearchBlock(Action<object> isSelectedAction = null) : base(new[] { new Autofac.NamedParameter("isSelectedAction", isSelectedAction) })
        {
            // Loads the compiled XAML after the base constructor has finished.
            InitializeComponent();
        }
    }
}
