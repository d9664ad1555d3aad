/*
 * Pops every popup from the shared PopupNavigation stack; the INavigation extension waits 50 ms
 * first, then calls the static overload.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>
    /// Helper class to easier port to new version of PopupLibrary
    /// </summary>
    public static class RgPluginExtensionsHelper
    {
        public static async Task PopAllPopupCustom(this INavigation sender, bool animate = true)
        {
            await Task.Delay(50);
            await PopAllPopupCustom(animate);
        }
        public static Task PopAllPopupCustom(bool animate = true)
        {
            // With an empty stack, PopAllAsync is never called; a 50 ms delay is returned instead,
            // so callers still get a task to await.
            if (PopupNavigation.Instance.PopupStack.Count == 0)
            {
                return Task.Delay(50);
            }
            return PopupNavigation.Instance.PopAllAsync(animate);
             
        }

    }
}
