/*
 * Parameterless constructor that builds the page's markup-defined controls via
 * InitializeComponent.
 */
namespace ZalleVia.Modules.ControlPoints
{
    public partial class ControlPointActivityPage
    {
        public ControlPointActivityPage()
        {
            InitializeComponent();
        }
    }
}
