using Xamarin.Forms;

namespace ZalleVia.Core
{
    /// <summary>
    /// Measures a view along one axis for relative layout: where it starts and how far it extends.
    /// </summary>
    public abstract class RelativeToView
    {
        protected abstract double DetermineExtent(VisualElement view);

        protected abstract double DetermineStart(VisualElement view);
    }
}
