/*
 * Lets a view request rounded corners by setting an attached integer. Each change keeps the view's
 * Effects list in step: it adds this routing effect when needed and never adds a second one while
 * one is present.
 */
using System.Linq;
using Xamarin.Forms;

namespace ZalleVia.Effects
{
    /// <summary>
    /// Attached CornerRadius property that adds or removes the platform effect registered as
    /// "ZalleVia.RoundCornersEffect".
    /// </summary>
    public class RoundCornersEffect : RoutingEffect
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(int), typeof(RoundCornersEffect), 0,
            BindingMode.OneWay, null, OnCornerRadiusChanged);

        public RoundCornersEffect() : base("ZalleVia.RoundCornersEffect")
        {
        }

        public static int GetCornerRadius(BindableObject view)
        {
            return (int)view.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(BindableObject view, int value)
        {
            view.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// A radius above zero adds the effect only when none is present. Exactly zero removes the
        /// first one found. A negative value changes nothing. Bindables that are not Views are
        /// ignored. The effect instance carries no radius itself; GetCornerRadius is the way to
        /// read the value.
        /// </summary>
        static void OnCornerRadiusChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as View;

            if (view == null)
            {
                return;
            }

            int radius = (int)newValue;
            var cornerEffect = view.Effects.OfType<RoundCornersEffect>().FirstOrDefault();

            if (radius > 0 && cornerEffect == null)
            {
                view.Effects.Add(new RoundCornersEffect());
            }

            if (radius == 0 && cornerEffect != null)
            {
                view.Effects.Remove(cornerEffect);
            }
        }
    }
}
