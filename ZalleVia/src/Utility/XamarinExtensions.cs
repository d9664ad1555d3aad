/*
 * Helpers for Xamarin.Forms view trees: finding a descendant by StyleId, testing a type's base
 * chain against an open generic type, and scrolling to the first invalid form row.
 */
using ZalleVia.CustomControls;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalleVia.Utility
{
    public static class XamarinExtensions
    {
        /// <summary>
        /// Searches depth first below the given view, so the view itself is never matched. Only
        /// Layout&lt;View&gt; children and a RoundedRectangle's InnerContent are descended into,
        /// and anything else returns null.
        /// </summary>
        public static View FindByStyleId(this View view, string styleId)
        {
            var viewType = view.GetType();

            if (viewType.IsSubclassOf(typeof(Layout<View>)) || viewType.IsAssignableFrom(typeof(Layout<View>)))
            {
                var layout = (Layout<View>)view;

                // Direct children are checked before recursing, so a match at this level wins over
                // a deeper one under an earlier sibling.
                if (layout.Children.Any(c => c.StyleId == styleId))
                {
                    return layout.Children.FirstOrDefault(c => c.StyleId == styleId);
                }
                else
                {
                    foreach (var childView in layout.Children)
                    {
                        var result = childView.FindByStyleId(styleId);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            else if (viewType == typeof(RoundedRectangle))
            {
                return ((RoundedRectangle)view).InnerContent.FindByStyleId(styleId);
            }

            return null;
        }

        /// <summary>
        /// Compares generic definitions up the base chain, so StackLayout against
        /// typeof(Layout&lt;&gt;) matches at Layout&lt;View&gt;. Interfaces are not checked, and
        /// reaching object gives false.
        /// </summary>
        public static bool IsSubclassOfRawGeneric(this Type toCheck, Type baseType)
        {
            while (toCheck != typeof(object))
            {
                var currentType = toCheck.IsGenericType ? toCheck.GetGenericTypeDefinition() : toCheck;
                if (baseType == currentType)
                {
                    return true;
                }

                toCheck = toCheck.BaseType;
            }

            return false;
        }

        public static async Task NavigateToFirstNonValidFormControl(this ScrollView layout, StackLayout stackLayout)
        {
            if (stackLayout.Children.Any())
            {
                // Only direct children are scanned, and only those with an IsValid property that
                // reads false count. If none is found, no scroll happens.
                var firstInvalidControl = stackLayout.Children.FirstOrDefault(c => c.GetType().GetProperties().Any(t => t.Name == "IsValid" && (bool)t.GetValue(c) == false));

                if (firstInvalidControl != null)
                {
                    await layout.ScrollToAsync(layout.X, firstInvalidControl.Y, true);
                }
            }
        }
    }
}
