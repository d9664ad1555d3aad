/*
 * Extension helpers shared across the app: null-guarded actions, trimming pages from a navigation
 * stack, rescaling image sizes, reading enum descriptions, formatting strings, dates and money,
 * opening the phone dialer, mail and SMS apps, converting dp to pixels, detecting the last page of
 * a paged result and regrouping grouped collections. The methods are independent of one another.
 * The only outside value they share is App.DeviceDensity, which is read on each call. The dialer
 * and mail launches are posted to the main thread, and any exceptions from them are only written
 * to the console.
 */
using ZalleVia.CustomControls;
using ZalleVia.Entities;
using ZalleVia.Core.Service;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.Utility
{
    public static class Extensions
    {
        /// <summary>Runs the action with the value when there is one.</summary>
        public static void IfIsNotNull<T>(this T value, Action<T> action) where T : class
        {
            if (value != null)
                action(value);
        }

        /// <summary>
        /// Removes removeCount pages sitting below the top page and keeps the top one. The stack
        /// size is read before the work is posted, so the method returns navPage before any page
        /// has been removed.
        /// </summary>
        public static CustomNavigationPage RemoveLastPageByCount(this CustomNavigationPage navPage,
            int removeCount)
        {
            var pageCount = navPage.Navigation.NavigationStack.Count;
            Device.BeginInvokeOnMainThread(() =>
            {
                for (var i = 0; i < removeCount; i++)
                {
                    // Navigation stack'te olmayan bir sayfa varsa outofrange exception throw edebiliyor
                    // oysa ki sayfalar kalkmış oluyor yine de
                    try
                    {
                        // Example: with 5 pages and removeCount 2, indices 3 and then 2 are
                        // removed. Removing index 3 does not shift anything below it, so each
                        // index still names the page that was there at the start.
                        navPage.Navigation.RemovePage(navPage.Navigation.NavigationStack[pageCount - 2 - i]);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                }
            });

            return navPage;
        }

        /// <summary>
        /// Verilen height'a göre orantılı width oluşturan ImageDto nesnesi.
        /// </summary>
        public static ImageDto CalculateDimensionsBasedOnHeight(this ImageDto image, double height)
        {
            // A zero or negative size would make the ratio meaningless, so the image is returned
            // unchanged.
            if (image.Width < 1 || image.Height < 1)
                return image;
            // The same instance is changed in place. Example: 200x100 asked for height 50 gives
            // ratio 2, then width 100.
            var ratio = image.Width / image.Height;

            image.Height = height;

            image.Width = height * ratio;

            return image;
        }

        public static string GetDescription(this Enum enumValue)
        {
            var output = string.Empty;
            // Looks up the enum field named by the value's text. It returns the first Description
            // found, or the plain name if there is none.
            var attributes =
                (DescriptionAttribute[]) enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(
                    typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
                output = enumValue.ToString();
            else
                output = attributes[0].Description;
            return output;
        }

        /// <summary>
        /// Null, an empty string and the text form of Guid.Empty all count as empty, using an exact
        /// string comparison.
        /// </summary>
        public static bool IsNullOrEmptyGuid(this string guid) =>
            string.IsNullOrEmpty(guid) || guid == Guid.Empty.ToString();

        public static string ToLatinAlphabet(this string name)
        {
            // Each run of characters that are not ASCII letters, digits or whitespace becomes one
            // underscore, for example "a-b c!" becomes "a_b c_".
            return Regex.Replace(name, @"[^0-9a-zA-Z\s]+", "_");
        }
        public static string ToUniversalTimeString(this DateTime date)
        {
            // Converts to UTC first. The quoted separators keep the output fixed whatever the
            // culture, with milliseconds and a Z suffix.
            return date.ToUniversalTime().ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
        }

    public static void CallNumber(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            var tmpNumber = value;

            // A number without a leading 0 or + gets a 0 prefix. For example "532 111" dials
            // tel:0532111 once spaces are removed.
            if (!tmpNumber.StartsWith("0") && !tmpNumber.StartsWith("+"))
                tmpNumber = "0" + tmpNumber;


            // Not awaited: the method returns before the dialer opens, and failures are only
            // logged.
            MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    await Launcher.OpenAsync(new Uri($"tel:{tmpNumber.Replace(" ", "")}"));
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);    
                }
            });
        }

        public static void SendEmail(this string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    try
                    {
                        // Spaces are stripped, but unlike the phone helpers no prefix is added.
                        await Launcher.OpenAsync(new Uri($"mailto:{value.Replace(" ", "")}"));
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);    
                    }
                });
            }
        }

        public static void SendSms(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            // Uses the same 0-prefix rule as CallNumber.
            if (!value.StartsWith("0") && !value.StartsWith("+"))
                value = "0" + value;

            try
            {
                // Unlike CallNumber and SendEmail, this runs on the calling thread and the
                // returned task is not awaited.
                Launcher.TryOpenAsync(new Uri($"sms:{value.Replace(" ", "")}"));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Multiplies by the device density, so 10 dp at density 3 gives 30 pixels.
        /// </summary>
        public static double IntDpToPixel(this int val) => val * App.DeviceDensity;
        public static float DoubleDpToPixelOnFloat(this double val) => (float) (val * App.DeviceDensity);
        public static float IntDpToPixelOnFloat(this int val) => (float) (val * App.DeviceDensity);
        public static float FloatDpToPixelOnFloat(this float val) => (float) (val * App.DeviceDensity);

        public static void CheckIsLastPage<T>(this ServiceResult<T> result, ref bool EndOfPage)
        {
            // True only on success when Data is null or is a sequence of reference-type items with
            // fewer than 20 entries. Example: 15 items gives true, 20 gives false, and a failed
            // call gives false.
            EndOfPage = result.Success &&  ((result.Data != null && result.Data is IEnumerable<object> list && list.Count() < 20) || result.Data is null);
        }

        /// <summary>
        /// Flattens the existing groups, adds the new items, sorts the whole set again and regroups
        /// it. The result replaces the list in one ReplaceRange call, and groups appear in the
        /// order their first sorted item appears.
        /// </summary>
        public static void AddRange<Tentity, TOrderKey, TGroupKey>(this ObservableRangeCollection<Grouping<TGroupKey, Tentity>> targetList, IEnumerable<Tentity> sourceList, Func<Tentity, TOrderKey> orderExp, Func<Tentity, TGroupKey> groupExp, bool isClear = false, bool isOrderByDesc = false)
        {
            if (isClear)
                targetList.Clear();

            // The clear runs before this check, so isClear with a null or empty source leaves the
            // list empty.
            if (sourceList == null || !sourceList.Any())
                return;


            var datas = targetList.SelectMany(c => c).ToList();
            datas.AddRange(sourceList);

            var items = isOrderByDesc ? datas.OrderByDescending(orderExp).GroupBy(groupExp).Select(c => new Grouping<TGroupKey, Tentity>(c.Key, c)) : datas.OrderBy(orderExp).GroupBy(groupExp).Select(c => new Grouping<TGroupKey, Tentity>(c.Key, c));

            targetList.ReplaceRange(items);
        }

        public static bool IsNullOrEmpty<T>( this IEnumerable<T> enumerable )
        {
            if( enumerable != null )
            {
                // Collections are checked by Count without enumerating. Other sequences pull at
                // most one element.
                if( enumerable is ICollection<T> c )
                    return c.Count < 1;

                return !enumerable.Any();
            }

            return true;
        }

        public static string DecimalToMoney(this decimal val, string currency)
        {
            // Turkish culture groups with '.' and uses ',' for decimals, so 1234.5 becomes
            // "1.234,50" followed by a space and the currency.
            var temp = string.Format(new System.Globalization.CultureInfo("tr-TR"), "{0:#,0.00}", val);
            return temp + " " + currency;
        }
    }

    /// <summary>
    /// Observable collection that carries the group key built by AddRange. The key is set only when
    /// the group is constructed.
    /// </summary>
    public class Grouping<K, T> : ObservableRangeCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items) : base(items)
        {
            Key = key;
        }
    }
}
