/*
 * Defines a XAML-compiled page with two constructors, one of which hands a given question to the
 * base as an Autofac named parameter.
 */
namespace ZalleVia.Modules.ControlList
{
    using ZalleVia.Modules.ControlList.Models;

    using Autofac;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlQuestionCreatePage : ControlQuestionCreatePageBase
    {
        public ControlQuestionCreatePage() : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The parameter name comes from nameof(question), so renaming this argument changes the
        /// key the base receives.
        /// </summary>
        public ControlQuestionCreatePage(QuestionDto question) : base(new NamedParameter(nameof(question), question))
        {
            this.InitializeComponent();
        }
}
}
