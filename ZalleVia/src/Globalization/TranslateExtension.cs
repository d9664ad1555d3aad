using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Globalization
{
    /// <summary>
    /// {localization:Translate Key}: the AppResources text for Key in AppResources.Culture.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return AppResources.ResourceManager.GetString(Text, AppResources.Culture);
        }
    }
}

namespace ZalleVia
{
    // Modules/Debit/DebitDetailView.xaml maps its Translate prefix to the root namespace.
    public class TranslateExtension : Globalization.TranslateExtension { }
}
