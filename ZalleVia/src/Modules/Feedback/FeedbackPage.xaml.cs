/*
 * Code-behind for a compiled XAML feedback page that hands an optional error detail to its base
 * class.
 */
using Autofac;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Feedback
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackPage : FeedbackPageBase
    {
        /// <summary>
        /// The Autofac parameter is keyed by string type, so a null detail is still passed on.
        /// </summary>
        public FeedbackPage(string errorDetail = null) : base(new TypedParameter(typeof(string), errorDetail))
        {
            InitializeComponent();
        }
    }
}
