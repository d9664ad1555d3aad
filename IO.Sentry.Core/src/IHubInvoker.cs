/*
 * Wraps a Java object that implements io/sentry/core/IHub so managed code can call it through JNI,
 * and provides static n_ entry points that let Java call into a managed IHub. The constructor
 * checks the handle against the interface class and keeps a global reference to the object's
 * runtime class in class_ref. Each public member finds its JNI method ID on class_ref the first
 * time it runs, caches it in an instance field, then calls through Handle. The Get…Handler methods
 * each build one marshalling delegate per process around an n_ method. Dispose releases class_ref.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using IO.Sentry.Core.Protocol;

namespace IO.Sentry.Core
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='io.sentry.core']/interface[@name='IHub']"
	[global::Android.Runtime.Register ("io/sentry/core/IHub", DoNotGenerateAcw=true)]
	internal class IHubInvoker : global::Java.Lang.Object, global::IO.Sentry.Core.IHub {
		/// <summary>
		/// Class handle of the io/sentry/core/IHub interface itself, taken from _members, which
		/// Validate uses in its instance check. It is a property, so reading it from Validate works
		/// even though Validate runs before any instance field is set.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		/// <summary>
		/// Global reference to the concrete Java class of the wrapped object. All method IDs are
		/// looked up on it rather than on the interface, and it lives until Dispose deletes it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Cached delegate for the isEnabled callback; static, so one wrapper is shared by every
		/// instance.
		/// </summary>
		static Delegate cb_isEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on the first call and returns that same object afterwards. The
		/// _JniMarshal_PP_Z cast fixes the native shape: env pointer, this pointer, boolean result.
		/// </summary>
		static Delegate GetIsEnabledHandler ()
		{
			if (cb_isEnabled == null)
				cb_isEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsEnabled);
			return cb_isEnabled;
		}

		/// <summary>
		/// Entry point for Java calling isEnabled on a managed IHub. It looks up the managed peer
		/// for native__this and returns its IsEnabled value.
		/// </summary>
		static bool n_IsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the JNI caller still owns native__this; the managed lookup
			// must not delete that reference.
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsEnabled;
		}
#pragma warning restore 0169

		
		/// <summary>
		/// Method ID cache for isEnabled. Zero means not yet looked up, and every other id_ field
		/// in this class follows the same rule.
		/// </summary>
		IntPtr id_isEnabled;
		/// <summary>
		/// The first read resolves "isEnabled" with signature ()Z (no arguments, boolean result) on
		/// class_ref. Later reads reuse the cached ID.
		/// </summary>
		public bool IsEnabled {
			get {
				if (id_isEnabled == IntPtr.Zero)
					id_isEnabled = JNIEnv.GetMethodID (class_ref, "isEnabled", "()Z");
				try {
					// Calls through the wrapped object's Handle, so the Java implementation behind
					// this invoker supplies the value.
					return JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_isEnabled);
				} finally {
				}
			}
		}

		static Delegate cb_getLastEventId;
#pragma warning disable 0169
		static Delegate GetGetLastEventIdHandler ()
		{
			if (cb_getLastEventId == null)
				cb_getLastEventId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLastEventId);
			return cb_getLastEventId;
		}

		/// <summary>
		/// Java-to-managed path for getLastEventId. The managed SentryId is turned into a new local
		/// JNI reference, and that reference is what the Java caller receives.
		/// </summary>
		static IntPtr n_GetLastEventId (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.LastEventId);
		}
#pragma warning restore 0169

		
		IntPtr id_getLastEventId;
		/// <summary>
		/// Resolves getLastEventId, which returns an io/sentry/core/protocol/SentryId, and wraps
		/// the returned Java object as a managed SentryId.
		/// </summary>
		public global::IO.Sentry.Core.Protocol.SentryId LastEventId {
			get {
				if (id_getLastEventId == IntPtr.Zero)
					id_getLastEventId = JNIEnv.GetMethodID (class_ref, "getLastEventId", "()Lio/sentry/core/protocol/SentryId;");
				try {
					// TransferLocalRef hands the local reference from CallObjectMethod to the
					// wrapper, which then owns and releases it, so no DeleteLocalRef follows here.
					return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryId> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_getLastEventId), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetAddBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_Handler ()
		{
			if (cb_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ == null)
				cb_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_);
			return cb_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
		}

		/// <summary>
		/// Wraps the Breadcrumb and the untyped second argument without taking ownership of either
		/// reference, then forwards both to the managed AddBreadcrumb.
		/// </summary>
		static void n_AddBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.Breadcrumb p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Breadcrumb> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.AddBreadcrumb (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
		/// <summary>
		/// Passes a Breadcrumb and an arbitrary Java object to Java addBreadcrumb. Both arguments
		/// are already Java peers, so no local references are created or freed here.
		/// </summary>
		public unsafe void AddBreadcrumb (global::IO.Sentry.Core.Breadcrumb p0, global::Java.Lang.Object p1)
		{
			if (id_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ == IntPtr.Zero)
				id_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "addBreadcrumb", "(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)V");
			// The argument array sits on the stack and is only valid for this call, which is why
			// the method is unsafe. Its length must match the two parameters in the JNI signature.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_addBreadcrumb_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_, __args);
		}

		static Delegate cb_bindClient_Lio_sentry_core_ISentryClient_;
#pragma warning disable 0169
		static Delegate GetBindClient_Lio_sentry_core_ISentryClient_Handler ()
		{
			if (cb_bindClient_Lio_sentry_core_ISentryClient_ == null)
				cb_bindClient_Lio_sentry_core_ISentryClient_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BindClient_Lio_sentry_core_ISentryClient_);
			return cb_bindClient_Lio_sentry_core_ISentryClient_;
		}

		/// <summary>
		/// Forwards a Java bindClient call to the managed hub, wrapping the ISentryClient handle
		/// without taking ownership.
		/// </summary>
		static void n_BindClient_Lio_sentry_core_ISentryClient_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.ISentryClient p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.ISentryClient> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.BindClient (p0);
		}
#pragma warning restore 0169

		IntPtr id_bindClient_Lio_sentry_core_ISentryClient_;
		/// <summary>
		/// Hands an ISentryClient peer to Java bindClient. The JValue holds the client's existing
		/// handle, so no reference is released afterwards.
		/// </summary>
		public unsafe void BindClient (global::IO.Sentry.Core.ISentryClient p0)
		{
			if (id_bindClient_Lio_sentry_core_ISentryClient_ == IntPtr.Zero)
				id_bindClient_Lio_sentry_core_ISentryClient_ = JNIEnv.GetMethodID (class_ref, "bindClient", "(Lio/sentry/core/ISentryClient;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_bindClient_Lio_sentry_core_ISentryClient_, __args);
		}

		static Delegate cb_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetCaptureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_Handler ()
		{
			if (cb_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ == null)
				cb_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CaptureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_);
			return cb_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed captureEvent. The SentryId from the managed hub goes back to Java as a
		/// fresh local reference made by ToLocalJniHandle.
		/// </summary>
		static IntPtr n_CaptureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.SentryEvent p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.CaptureEvent (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
		/// <summary>
		/// Calls Java captureEvent with an event and an untyped second object, and returns the
		/// SentryId Java produces as a managed wrapper that owns the returned local reference.
		/// </summary>
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureEvent (global::IO.Sentry.Core.SentryEvent p0, global::Java.Lang.Object p1)
		{
			if (id_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ == IntPtr.Zero)
				id_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "captureEvent", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			try {
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryId> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_captureEvent_Lio_sentry_core_SentryEvent_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_captureException_Ljava_lang_Throwable_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetCaptureException_Ljava_lang_Throwable_Ljava_lang_Object_Handler ()
		{
			if (cb_captureException_Ljava_lang_Throwable_Ljava_lang_Object_ == null)
				cb_captureException_Ljava_lang_Throwable_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CaptureException_Ljava_lang_Throwable_Ljava_lang_Object_);
			return cb_captureException_Ljava_lang_Throwable_Ljava_lang_Object_;
		}

		/// <summary>
		/// Same flow as n_CaptureEvent, except the first argument is wrapped as a
		/// Java.Lang.Throwable.
		/// </summary>
		static IntPtr n_CaptureException_Ljava_lang_Throwable_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Throwable p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.CaptureException (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_captureException_Ljava_lang_Throwable_Ljava_lang_Object_;
		/// <summary>
		/// Sends a Throwable and an untyped object to Java captureException. The SentryId result is
		/// wrapped with TransferLocalRef, the same way CaptureEvent does it.
		/// </summary>
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureException (global::Java.Lang.Throwable p0, global::Java.Lang.Object p1)
		{
			if (id_captureException_Ljava_lang_Throwable_Ljava_lang_Object_ == IntPtr.Zero)
				id_captureException_Ljava_lang_Throwable_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "captureException", "(Ljava/lang/Throwable;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			try {
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryId> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_captureException_Ljava_lang_Throwable_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_;
#pragma warning disable 0169
		static Delegate GetCaptureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_Handler ()
		{
			if (cb_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_ == null)
				cb_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CaptureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_);
			return cb_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_;
		}

		static IntPtr n_CaptureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string. DoNotTransfer leaves native_p0
			// owned by the JNI caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.SentryLevel p1 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryLevel> (native_p1, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.CaptureMessage (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_;
		/// <summary>
		/// Converts the managed message to a Java string, passes it with a SentryLevel peer to
		/// captureMessage, and returns the resulting SentryId.
		/// </summary>
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureMessage (string p0, global::IO.Sentry.Core.SentryLevel p1)
		{
			if (id_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_ == IntPtr.Zero)
				id_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_ = JNIEnv.GetMethodID (class_ref, "captureMessage", "(Ljava/lang/String;Lio/sentry/core/SentryLevel;)Lio/sentry/core/protocol/SentryId;");
			// NewString makes a new local reference that this method owns, unlike the object
			// arguments, which are existing peers.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			// The result is stored first so the local string reference can be deleted before
			// returning.
			global::IO.Sentry.Core.Protocol.SentryId __ret = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryId> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_captureMessage_Ljava_lang_String_Lio_sentry_core_SentryLevel_, __args), JniHandleOwnership.TransferLocalRef);
			// Releases the Java string made above. Without this, each call would hold one more
			// local reference until control returned to Java.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_clearBreadcrumbs;
#pragma warning disable 0169
		static Delegate GetClearBreadcrumbsHandler ()
		{
			if (cb_clearBreadcrumbs == null)
				cb_clearBreadcrumbs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ClearBreadcrumbs);
			return cb_clearBreadcrumbs;
		}

		/// <summary>
		/// Java-to-managed clearBreadcrumbs with no arguments and no result.
		/// </summary>
		static void n_ClearBreadcrumbs (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearBreadcrumbs ();
		}
#pragma warning restore 0169

		IntPtr id_clearBreadcrumbs;
		public unsafe void ClearBreadcrumbs ()
		{
			if (id_clearBreadcrumbs == IntPtr.Zero)
				id_clearBreadcrumbs = JNIEnv.GetMethodID (class_ref, "clearBreadcrumbs", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_clearBreadcrumbs);
		}

		static Delegate cb_clone;
#pragma warning disable 0169
		static Delegate GetCloneHandler ()
		{
			if (cb_clone == null)
				cb_clone = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Clone);
			return cb_clone;
		}

		/// <summary>
		/// Returns the managed hub's Clone result to Java as a new local reference.
		/// </summary>
		static IntPtr n_Clone (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Clone ());
		}
#pragma warning restore 0169

		IntPtr id_clone;
		/// <summary>
		/// Calls Java clone, whose signature returns io/sentry/core/IHub. The result is wrapped
		/// through GetObject&lt;IHub&gt;, which may build another invoker for the returned object.
		/// </summary>
		public unsafe global::IO.Sentry.Core.IHub Clone ()
		{
			if (id_clone == IntPtr.Zero)
				id_clone = JNIEnv.GetMethodID (class_ref, "clone", "()Lio/sentry/core/IHub;");
			try {
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_clone), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_close;
#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Close);
			return cb_close;
		}

		/// <summary>
		/// Forwards a Java close call to the managed hub.
		/// </summary>
		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Close ();
		}
#pragma warning restore 0169

		IntPtr id_close;
		/// <summary>
		/// Invokes Java close on the wrapped object. It only calls into Java and does not release
		/// class_ref or dispose this invoker; Dispose does that.
		/// </summary>
		public unsafe void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_close);
		}

		static Delegate cb_configureScope_Lio_sentry_core_ScopeCallback_;
#pragma warning disable 0169
		static Delegate GetConfigureScope_Lio_sentry_core_ScopeCallback_Handler ()
		{
			if (cb_configureScope_Lio_sentry_core_ScopeCallback_ == null)
				cb_configureScope_Lio_sentry_core_ScopeCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ConfigureScope_Lio_sentry_core_ScopeCallback_);
			return cb_configureScope_Lio_sentry_core_ScopeCallback_;
		}

		/// <summary>
		/// Wraps the ScopeCallback handle as a managed IScopeCallback and forwards it to
		/// ConfigureScope.
		/// </summary>
		static void n_ConfigureScope_Lio_sentry_core_ScopeCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.IScopeCallback p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IScopeCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConfigureScope (p0);
		}
#pragma warning restore 0169

		IntPtr id_configureScope_Lio_sentry_core_ScopeCallback_;
		/// <summary>
		/// Hands an IScopeCallback peer to Java configureScope. The JNI signature names
		/// io/sentry/core/ScopeCallback, and the managed interface maps to that type.
		/// </summary>
		public unsafe void ConfigureScope (global::IO.Sentry.Core.IScopeCallback p0)
		{
			if (id_configureScope_Lio_sentry_core_ScopeCallback_ == IntPtr.Zero)
				id_configureScope_Lio_sentry_core_ScopeCallback_ = JNIEnv.GetMethodID (class_ref, "configureScope", "(Lio/sentry/core/ScopeCallback;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_configureScope_Lio_sentry_core_ScopeCallback_, __args);
		}

		static Delegate cb_flush_J;
#pragma warning disable 0169
		static Delegate GetFlush_JHandler ()
		{
			if (cb_flush_J == null)
				cb_flush_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_Flush_J);
			return cb_flush_J;
		}

		/// <summary>
		/// The long arrives as a plain JNI value (signature J), so unlike the reference arguments
		/// it needs no handle lookup.
		/// </summary>
		static void n_Flush_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Flush (p0);
		}
#pragma warning restore 0169

		IntPtr id_flush_J;
		/// <summary>
		/// Passes a 64-bit integer to Java flush, signature (J)V. The value is copied into the
		/// JValue unchanged, with no check of range or sign.
		/// </summary>
		public unsafe void Flush (long p0)
		{
			if (id_flush_J == IntPtr.Zero)
				id_flush_J = JNIEnv.GetMethodID (class_ref, "flush", "(J)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_flush_J, __args);
		}

		static Delegate cb_popScope;
#pragma warning disable 0169
		static Delegate GetPopScopeHandler ()
		{
			if (cb_popScope == null)
				cb_popScope = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PopScope);
			return cb_popScope;
		}

		/// <summary>
		/// Forwards a Java popScope call to the managed hub.
		/// </summary>
		static void n_PopScope (IntPtr jnienv, IntPtr native__this)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PopScope ();
		}
#pragma warning restore 0169

		IntPtr id_popScope;
		/// <summary>
		/// Calls Java popScope with no arguments; whether pops must match pushes is up to the Java
		/// side.
		/// </summary>
		public unsafe void PopScope ()
		{
			if (id_popScope == IntPtr.Zero)
				id_popScope = JNIEnv.GetMethodID (class_ref, "popScope", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_popScope);
		}

		static Delegate cb_pushScope;
#pragma warning disable 0169
		static Delegate GetPushScopeHandler ()
		{
			if (cb_pushScope == null)
				cb_pushScope = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PushScope);
			return cb_pushScope;
		}

		static void n_PushScope (IntPtr jnienv, IntPtr native__this)
		{
			// Forwards a Java pushScope call to the managed hub.
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PushScope ();
		}
#pragma warning restore 0169

		IntPtr id_pushScope;
		/// <summary>
		/// Calls Java pushScope with no arguments, resolving its ID on first use like the other
		/// members.
		/// </summary>
		public unsafe void PushScope ()
		{
			if (id_pushScope == IntPtr.Zero)
				id_pushScope = JNIEnv.GetMethodID (class_ref, "pushScope", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_pushScope);
		}

		static Delegate cb_setExtra_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetExtra_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setExtra_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setExtra_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetExtra_Ljava_lang_String_Ljava_lang_String_);
			return cb_setExtra_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_SetExtra_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both key and value are copied into managed strings before SetExtra runs, without
			// taking ownership of the references.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetExtra (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setExtra_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Turns both strings into Java strings, calls setExtra, then deletes both local
		/// references. For example, SetExtra("k", "v") makes two local refs and frees both after
		/// the call returns.
		/// </summary>
		public unsafe void SetExtra (string p0, string p1)
		{
			if (id_setExtra_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setExtra_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setExtra", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setExtra_Ljava_lang_String_Ljava_lang_String_, __args);
			// The deletes come after CallVoidMethod because the Java method reads the strings
			// during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_setFingerprint_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetSetFingerprint_Ljava_util_List_Handler ()
		{
			if (cb_setFingerprint_Ljava_util_List_ == null)
				cb_setFingerprint_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetFingerprint_Ljava_util_List_);
			return cb_setFingerprint_Ljava_util_List_;
		}

		static void n_SetFingerprint_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle wraps the java.util.List as a managed list without taking ownership,
			// and it is then cast to IList<string> for the managed hub.
			global::System.Collections.Generic.IList<string> p0 = (global::System.Collections.Generic.IList<string>) global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFingerprint (p0);
		}
#pragma warning restore 0169

		IntPtr id_setFingerprint_Ljava_util_List_;
		/// <summary>
		/// Converts the managed string list to a java.util.List local reference, passes it to
		/// setFingerprint, then deletes that reference.
		/// </summary>
		public unsafe void SetFingerprint (global::System.Collections.Generic.IList<string> p0)
		{
			if (id_setFingerprint_Ljava_util_List_ == IntPtr.Zero)
				id_setFingerprint_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setFingerprint", "(Ljava/util/List;)V");
			// ToLocalJniHandle creates a Java-side list this method owns, which is why it is
			// deleted after the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setFingerprint_Ljava_util_List_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_setLevel_Lio_sentry_core_SentryLevel_;
#pragma warning disable 0169
		static Delegate GetSetLevel_Lio_sentry_core_SentryLevel_Handler ()
		{
			if (cb_setLevel_Lio_sentry_core_SentryLevel_ == null)
				cb_setLevel_Lio_sentry_core_SentryLevel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLevel_Lio_sentry_core_SentryLevel_);
			return cb_setLevel_Lio_sentry_core_SentryLevel_;
		}

		static void n_SetLevel_Lio_sentry_core_SentryLevel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The SentryLevel argument is a Java object, so it is wrapped as a peer rather than
			// read as a number.
			global::IO.Sentry.Core.SentryLevel p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryLevel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetLevel (p0);
		}
#pragma warning restore 0169

		IntPtr id_setLevel_Lio_sentry_core_SentryLevel_;
		/// <summary>
		/// Passes a SentryLevel peer to Java setLevel. Its existing handle is reused, so nothing is
		/// deleted afterwards.
		/// </summary>
		public unsafe void SetLevel (global::IO.Sentry.Core.SentryLevel p0)
		{
			if (id_setLevel_Lio_sentry_core_SentryLevel_ == IntPtr.Zero)
				id_setLevel_Lio_sentry_core_SentryLevel_ = JNIEnv.GetMethodID (class_ref, "setLevel", "(Lio/sentry/core/SentryLevel;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setLevel_Lio_sentry_core_SentryLevel_, __args);
		}

		static Delegate cb_setTag_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTag_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setTag_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setTag_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_SetTag_Ljava_lang_String_Ljava_lang_String_);
			return cb_setTag_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_SetTag_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Copies the tag key and value into managed strings and forwards them to SetTag.
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetTag (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_setTag_Ljava_lang_String_Ljava_lang_String_;
		/// <summary>
		/// Same string handling as SetExtra: two local Java strings are created, passed to setTag,
		/// then deleted in order.
		/// </summary>
		public unsafe void SetTag (string p0, string p1)
		{
			if (id_setTag_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setTag_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTag", "(Ljava/lang/String;Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setTag_Ljava_lang_String_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_setTransaction_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetTransaction_Ljava_lang_String_Handler ()
		{
			if (cb_setTransaction_Ljava_lang_String_ == null)
				cb_setTransaction_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTransaction_Ljava_lang_String_);
			return cb_setTransaction_Ljava_lang_String_;
		}

		static void n_SetTransaction_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the transaction name into a managed string before forwarding it.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTransaction (p0);
		}
#pragma warning restore 0169

		IntPtr id_setTransaction_Ljava_lang_String_;
		/// <summary>
		/// Creates one local Java string for the transaction name, calls setTransaction, and
		/// releases the string afterwards.
		/// </summary>
		public unsafe void SetTransaction (string p0)
		{
			if (id_setTransaction_Ljava_lang_String_ == IntPtr.Zero)
				id_setTransaction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setTransaction", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setTransaction_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_setUser_Lio_sentry_core_protocol_User_;
#pragma warning disable 0169
		static Delegate GetSetUser_Lio_sentry_core_protocol_User_Handler ()
		{
			if (cb_setUser_Lio_sentry_core_protocol_User_ == null)
				cb_setUser_Lio_sentry_core_protocol_User_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUser_Lio_sentry_core_protocol_User_);
			return cb_setUser_Lio_sentry_core_protocol_User_;
		}

		static void n_SetUser_Lio_sentry_core_protocol_User_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the io/sentry/core/protocol/User handle without taking ownership and forwards
			// it to SetUser.
			global::IO.Sentry.Core.Protocol.User p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.User> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetUser (p0);
		}
#pragma warning restore 0169

		IntPtr id_setUser_Lio_sentry_core_protocol_User_;
		/// <summary>
		/// Passes a User peer to Java setUser by its existing handle, so no reference is released
		/// here.
		/// </summary>
		public unsafe void SetUser (global::IO.Sentry.Core.Protocol.User p0)
		{
			if (id_setUser_Lio_sentry_core_protocol_User_ == IntPtr.Zero)
				id_setUser_Lio_sentry_core_protocol_User_ = JNIEnv.GetMethodID (class_ref, "setUser", "(Lio/sentry/core/protocol/User;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setUser_Lio_sentry_core_protocol_User_, __args);
		}

		static Delegate cb_withScope_Lio_sentry_core_ScopeCallback_;
#pragma warning disable 0169
		static Delegate GetWithScope_Lio_sentry_core_ScopeCallback_Handler ()
		{
			if (cb_withScope_Lio_sentry_core_ScopeCallback_ == null)
				cb_withScope_Lio_sentry_core_ScopeCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WithScope_Lio_sentry_core_ScopeCallback_);
			return cb_withScope_Lio_sentry_core_ScopeCallback_;
		}

		static void n_WithScope_Lio_sentry_core_ScopeCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Forwards a Java withScope call, wrapping the callback handle as a managed
			// IScopeCallback.
			global::IO.Sentry.Core.IHub __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::IO.Sentry.Core.IScopeCallback p0 = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IScopeCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.WithScope (p0);
		}
#pragma warning restore 0169

		IntPtr id_withScope_Lio_sentry_core_ScopeCallback_;
		/// <summary>
		/// Hands an IScopeCallback peer to Java withScope; when the callback runs is decided on the
		/// Java side.
		/// </summary>
		public unsafe void WithScope (global::IO.Sentry.Core.IScopeCallback p0)
		{
			if (id_withScope_Lio_sentry_core_ScopeCallback_ == IntPtr.Zero)
				id_withScope_Lio_sentry_core_ScopeCallback_ = JNIEnv.GetMethodID (class_ref, "withScope", "(Lio/sentry/core/ScopeCallback;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_withScope_Lio_sentry_core_ScopeCallback_, __args);
		}

		/// <summary>
		/// Reports class_ref to the Java.Lang.Object base as the class this peer's calls resolve
		/// against. It reads zero after Dispose has cleared the field.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Reports the managed type registered in _members as this peer's type to the base class.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Binds the JNI type name io/sentry/core/IHub to IHubInvoker. Both java_class_ref and
		/// JniPeerMembers read it, so it is the one place the interface name is stated for type
		/// checks.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/IHub", typeof (IHubInvoker));

		/// <summary>
		/// Exposes the shared _members so the base Java.Lang.Object machinery resolves this peer
		/// against io/sentry/core/IHub.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}


		/// <summary>
		/// Validate runs inside the base-constructor argument, so a handle that is not an IHub
		/// throws before the base class takes it over.
		/// </summary>
		public IHubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one for
			// class_ref so it stays valid beyond the current JNI frame, and the local one is
			// deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Hides the base GetObject so callers get an IHub. It may return an existing peer for the
		/// handle instead of a new invoker.
		/// </summary>
		public static new global::IO.Sentry.Core.IHub GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub> (handle, transfer);
		}

		/// <summary>
		/// Returns the handle unchanged when the Java object is an instance of the IHub interface
		/// class. Otherwise it throws InvalidCastException naming the object's actual class and
		/// io.sentry.core.IHub.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "io.sentry.core.IHub"));
			return handle;
		}

		/// <summary>
		/// Frees the global class reference made in the constructor before base disposal releases
		/// the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Zeroing the field makes a second Dispose skip DeleteGlobalRef, so the same global
			// reference is never deleted twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
	}
}
