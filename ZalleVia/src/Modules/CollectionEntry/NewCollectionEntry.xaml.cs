/*
 * Code-behind for a compiled-XAML Xamarin.Forms view that adds nothing to NewCollectionEntryBase
 * beyond building its markup-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZalleVia.Modules.CollectionEntry;
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Core.Validation;
using System.Runtime.CompilerServices;
using ZalleVia.CustomControls.AccordionControl;

namespace ZalleVia.Modules.CollectionEntry
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewCollectionEntry : NewCollectionEntryBase
    {
        public NewCollectionEntry()
        {
            // Builds the elements declared in XAML; named elements stay null until this call, so
            // any setup touching them must follow it.
            InitializeComponent();
        }
    }
}
