/*
 * A ViewCell that only calls the base parameterless constructor.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class AutoViewCell : ViewCell
    {
        public AutoViewCell()
            : base()
        {
        }
    }
}
