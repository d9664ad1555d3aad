/*
 * Builds a XAML-compiled page, handing the profile id to its base as an Autofac string-typed
 * parameter.
 */
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssociatedPerson : AssociatedPersonBase
    {
        public AssociatedPerson(string currentProfileExternalId) : base(new[] { new TypedParameter(typeof(string), currentProfileExternalId) })
        {
            // Loads the compiled XAML markup into this page.
            InitializeComponent();
        }
    }
}
