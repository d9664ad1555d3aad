/*
 * Supplies RelativeToView with vertical measures: a view's Height serves as its extent and its Y
 * as its start.
 */
using Xamarin.Forms;

namespace ZalleVia.Core
{
    public class RelativeToViewVertical : RelativeToView
    {
        protected override double DetermineExtent(VisualElement view)
        {
            return view.Height;
        }

        protected override double DetermineStart(VisualElement view)
        {
            return view.Y;
        }
    }
}
