/*
 * Wraps Xamarin.Forms MessagingCenter as a static, app-wide event bus, keyed by the event type
 * plus a fixed prefix. Every subscription is registered against Application.Current, and Send uses
 * the event name as a string sender, matching the sender type that subscriptions expect.
 */
using System;
using Xamarin.Forms;

namespace ZalleVia.Utility
{
    public class Event
    {
        const string eventPrefix = "MessagingCenter_";

        public static void Subscribe(string eventType, Action onSend)
        {
            var eventName = eventPrefix + eventType;
            // Clearing the earlier subscription first makes a repeat Subscribe replace the old
            // handler rather than run both.
            Unsubscribe(eventType);
            MessagingCenter.Instance.Subscribe<string>(Application.Current, eventName, (sender) =>
            {
                onSend.Invoke();
            });
        }

        public static void Subscribe<TArgs>(string eventType, Action<TArgs> onSend)
        {
            var eventName = eventPrefix + eventType;
            // This only clears handlers registered with the same TArgs, so the argument-less
            // subscription for this name stays.
            Unsubscribe<TArgs>(eventType);
            MessagingCenter.Instance.Subscribe<string, TArgs>(Application.Current, eventName, (sender, args) =>
            {
                onSend.Invoke(args);
            });
        }

        public static void Unsubscribe(string eventType)
        {
            var eventName = eventPrefix + eventType;
            MessagingCenter.Instance.Unsubscribe<string>(Application.Current, eventName);
        }

        public static void Unsubscribe<TArgs>(string eventType)
        {
            var eventName = eventPrefix + eventType;
            MessagingCenter.Instance.Unsubscribe<string, TArgs>(Application.Current, eventName);
        }

        public static void Send(string eventType)
        {
            var eventName = eventPrefix + eventType;
            // The prefixed name is passed as both sender and message.
            MessagingCenter.Instance.Send<string>(eventName, eventName);
        }

        public static void Send<TArgs>(string eventType, TArgs args)
        {
            var eventName = eventPrefix + eventType;
            // Inferred as Send<string, TArgs>, so only subscribers registered with that exact
            // TArgs receive it.
            MessagingCenter.Instance.Send(eventName, eventName, args);
        }
    }
}
