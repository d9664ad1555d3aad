/*
 * Binds the Java hub interface to C#. It is a single entry point for capturing events, exceptions
 * and messages, for editing scope data such as tags, extras, user, level and breadcrumbs, and for
 * managing the scope stack and the bound client. Each member maps to a Java method by its JNI name
 * and signature, so a call crosses into the Java runtime.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	/// <summary>
	/// The connector string lets Xamarin.Android route Java calls to a managed class that
	/// implements this interface.
	/// </summary>
	[Register ("io/sentry/core/IHub", "", "IO.Sentry.Core.IHubInvoker")]
	public interface IHub : IJavaObject, IDisposable, IJavaPeerable
	{
		IO.Sentry.Core.Protocol.SentryId LastEventId { [Register ("getLastEventId", "()Lio/sentry/core/protocol/SentryId;", "GetGetLastEventIdHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")] get; }

		bool IsEnabled { [Register ("isEnabled", "()Z", "GetIsEnabledHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")] get; }

		/// <summary>
		/// The second argument is a plain Java.Lang.Object in the JNI signature, so any Java object
		/// may be passed with the breadcrumb.
		/// </summary>
		[Register ("addBreadcrumb", "(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)V", "GetAddBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void AddBreadcrumb (IO.Sentry.Core.Breadcrumb p0, Java.Lang.Object p1);

		[Register ("bindClient", "(Lio/sentry/core/ISentryClient;)V", "GetBindClient_Lio_sentry_core_ISentryClient_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void BindClient (IO.Sentry.Core.ISentryClient p0);

		/// <summary>
		/// Returns the SentryId from the Java side, and its untyped second argument works as in
		/// AddBreadcrumb.
		/// </summary>
		[Register ("captureEvent", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", "GetCaptureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.Protocol.SentryId CaptureEvent (IO.Sentry.Core.SentryEvent p0, Java.Lang.Object p1);

		/// <summary>
		/// Takes a Java.Lang.Throwable, so a .NET exception must be wrapped as a Java throwable
		/// before it can be passed.
		/// </summary>
		[Register ("captureException", "(Ljava/lang/Throwable;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", "GetCaptureException_Ljava_lang_Throwable_Ljava_lang_Object_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.Protocol.SentryId CaptureException (Java.Lang.Throwable p0, Java.Lang.Object p1);

		/// <summary>
		/// Pairs a message string with a SentryLevel, and unlike the other capture calls it takes
		/// no extra object argument.
		/// </summary>
		[Register ("captureMessage", "(Ljava/lang/String;Lio/sentry/core/SentryLevel;)Lio/sentry/core/protocol/SentryId;", "GetCaptureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.Protocol.SentryId CaptureMessage (string p0, IO.Sentry.Core.SentryLevel p1);

		[Register ("clearBreadcrumbs", "()V", "GetClearBreadcrumbsHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void ClearBreadcrumbs ();

		[Register ("clone", "()Lio/sentry/core/IHub;", "GetCloneHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.IHub Clone ();

		[Register ("close", "()V", "GetCloseHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void Close ();

		/// <summary>
		/// The callback is an IScopeCallback, whose Run receives a Scope, and a managed
		/// implementation is invoked from Java through its Register connector.
		/// </summary>
		[Register ("configureScope", "(Lio/sentry/core/ScopeCallback;)V", "GetConfigureScope_Lio_sentry_core_ScopeCallback_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void ConfigureScope (IO.Sentry.Core.IScopeCallback p0);

		/// <summary>
		/// (J)V takes one Java long, mapped to C# long, and returns nothing.
		/// </summary>
		[Register ("flush", "(J)V", "GetFlush_JHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void Flush (long p0);

		[Register ("popScope", "()V", "GetPopScopeHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void PopScope ();

		/// <summary>
		/// PushScope and PopScope take and return nothing, so neither reports stack depth to the
		/// caller.
		/// </summary>
		[Register ("pushScope", "()V", "GetPushScopeHandler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void PushScope ();

		[Register ("setExtra", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetExtra_Ljava_lang_String_Ljava_lang_String_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetExtra (string p0, string p1);

		/// <summary>
		/// A C# IList&lt;string&gt; is bound to the java.util.List parameter.
		/// </summary>
		[Register ("setFingerprint", "(Ljava/util/List;)V", "GetSetFingerprint_Ljava_util_List_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetFingerprint (IList<string> p0);

		[Register ("setLevel", "(Lio/sentry/core/SentryLevel;)V", "GetSetLevel_Lio_sentry_core_SentryLevel_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetLevel (IO.Sentry.Core.SentryLevel p0);

		/// <summary>
		/// Has the same two-string signature as SetExtra, so swapped arguments still compile
		/// without error.
		/// </summary>
		[Register ("setTag", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetTag_Ljava_lang_String_Ljava_lang_String_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetTag (string p0, string p1);

		[Register ("setTransaction", "(Ljava/lang/String;)V", "GetSetTransaction_Ljava_lang_String_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetTransaction (string p0);

		[Register ("setUser", "(Lio/sentry/core/protocol/User;)V", "GetSetUser_Lio_sentry_core_protocol_User_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void SetUser (IO.Sentry.Core.Protocol.User p0);

		/// <summary>
		/// Takes the same callback type as ConfigureScope, and the two differ only in the Java
		/// method they call.
		/// </summary>
		[Register ("withScope", "(Lio/sentry/core/ScopeCallback;)V", "GetWithScope_Lio_sentry_core_ScopeCallback_Handler:IO.Sentry.Core.IHubInvoker, Sentry.Xamarin.Android")]
		void WithScope (IO.Sentry.Core.IScopeCallback p0);

	}
}
