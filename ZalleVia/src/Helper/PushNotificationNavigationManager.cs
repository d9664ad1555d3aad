/*
 * Turns a push-notification payload into a page and navigates to it by reflection. The payload is
 * a JSON list of PushNotificationObject entries. For each entry, the page type is looked up in the
 * app assembly, each constructor argument's type is resolved and its JSON deserialized into that
 * type, and the page is then created and pushed on the main thread. An entry whose page type or
 * any argument type is rejected is skipped, and later entries are still processed.
 */
using ZalleVia.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace ZalleVia.Helper
{
    /// <summary>
    /// Pairs a page name with its constructor arguments held as plain objects.
    /// </summary>
    public class NavigationObject
    {
        public string PageName { get; set; }
        public List<object> PageParameters { get; set; }
    }

    public static class PushNotificationNavigationManager
    {
        /// <summary>
        /// Page and argument types are looked up in the assembly that contains App.
        /// </summary>
        private static Assembly MyAssembly { get; set; } = typeof(App).Assembly;

        public static void Navigate(string notificationParameter)
        {
            if (string.IsNullOrEmpty(notificationParameter))
                return;

            try
            {
                var notificationObjectList = JsonConvert.DeserializeObject<List<PushNotificationObject>>(notificationParameter);

                foreach (PushNotificationObject notificationObject in notificationObjectList)
                {
                    Type pageType = MyAssembly.GetType(notificationObject.FullAssemblyName);

                    if (pageType == null || pageType.IsAbstract || !typeof(Page).IsAssignableFrom(pageType))
                        continue;

                    List<object> pageConstructorObjects = new List<object>();
                    bool parametersAccepted = true;

                    foreach (PushNotificationPageConstructor constructorObject in notificationObject.Parameters)
                    {
                        var myType = MyAssembly.GetType(constructorObject.FullAssemblyName);

                        // Types not found in the app assembly fall back to Type.GetType, which
                        // resolves core library types by full name and other types only by
                        // assembly-qualified name.
                        if (myType == null)
                        {
                            myType = Type.GetType(constructorObject.FullAssemblyName);
                        }

                        if (myType == null || !IsConstructorParameterType(pageType, myType))
                        {
                            parametersAccepted = false;
                            break;
                        }

                        var constructorParameter = JsonConvert.DeserializeObject(constructorObject.JsonObject, myType);
                        pageConstructorObjects.Add(constructorParameter);
                    }

                    if (!parametersAccepted)
                        continue;

                    Page pageObj = null;
                    if (pageConstructorObjects.Any())
                    {
                        // Creation and navigation are both queued on the main thread, creation
                        // first. If creating the page throws, the error is logged, pageObj stays
                        // null and the navigation callback does nothing.
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                pageObj = (Page)Activator.CreateInstance(pageType, pageConstructorObjects.ToArray());
                            }
                            catch (Exception ex)
                            {
                                System.Console.WriteLine(ex);
                            }
                        });
                    }
                    else
                    {
                        Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                        {
                            pageObj = (Page)Activator.CreateInstance(pageType, null);
                        });
                    }

                    if (notificationObject.IsTabNavigation)
                        Device.BeginInvokeOnMainThread(async () => { if (pageObj != null) await NavigationManager.NavigateTo(pageObj, true); });
                    else
                        Device.BeginInvokeOnMainThread(async () => { if (pageObj != null) await NavigationManager.NavigateTo(pageObj, true); });
                }
            }
            catch (Exception ex)
            {
                // Malformed JSON, or any other exception raised outside the queued callbacks, is
                // logged here, and the entries after the failing one are not processed.
                System.Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Returns true when any public constructor has any single parameter that accepts the type
        /// directly or as the element type of an array parameter. It does not match a whole
        /// signature, so Activator.CreateInstance still has to find a constructor that fits all the
        /// arguments. For example, a TypedParameter argument passes for a page whose constructor
        /// takes params TypedParameter[].
        /// </summary>
        private static bool IsConstructorParameterType(Type pageType, Type parameterType)
        {
            return pageType.GetConstructors().Any(c => c.GetParameters().Any(p =>
                p.ParameterType.IsAssignableFrom(parameterType) ||
                (p.ParameterType.IsArray && p.ParameterType.GetElementType().IsAssignableFrom(parameterType))));
        }
    }
}
