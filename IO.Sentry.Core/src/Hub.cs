/*
 * Wraps a Java hub object for .NET code: the constructor creates the Java hub from an options
 * object, and every other member forwards one call to the matching Java method. Calls go through
 * the shared JniPeerMembers cache, which resolves each Java method from a "name.signature" key.
 * Arguments follow three patterns. Java objects pass their existing handle, with null becoming a
 * null reference, and are kept alive until the call returns. Managed strings and lists become new
 * local references that a finally block deletes. Primitives such as the flush timeout are passed
 * by value. Object results arrive as local references that GetObject takes over and wraps.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/Hub", DoNotGenerateAcw=true)]
	public sealed class Hub : global::Java.Lang.Object, global::IO.Sentry.Core.IHub {

		/// <summary>
		/// Shared by every instance; binds the Java class name to this managed type so that lookups
		/// by name and signature resolve against that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/Hub", typeof (Hub));

		/// <summary>
		/// Handle of the Java class itself, not of any instance, taken from the shared cache.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java hub that already exists, so no Java constructor runs; transfer decides
		/// whether this wrapper takes over the given reference.
		/// </summary>
		internal Hub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/constructor[@name='Hub' and count(parameter)=1 and parameter[1][@type='io.sentry.core.SentryOptions']]"
		[Register (".ctor", "(Lio/sentry/core/SentryOptions;)V", "")]
		public unsafe Hub (global::IO.Sentry.Core.SentryOptions? options) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer is already attached, so the Java constructor never
			// runs twice for one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the handle of the options wrapper is read here, so the wrapper itself is
				// kept alive in the finally block until the Java constructor has finished.
				__args [0] = new JniArgumentValue ((options == null) ? IntPtr.Zero : ((global::Java.Lang.Object) options).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lio/sentry/core/SentryOptions;)V", this.GetType (), __args);
				// The wrapper owns the new object's handle before FinishCreateInstance runs the
				// Java constructor body, so callbacks during construction reach this instance.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lio/sentry/core/SentryOptions;)V", this, __args);
			} finally {
				GC.KeepAlive (options);
			}
		}

		public unsafe bool IsEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='isEnabled' and count(parameter)=0]"
			[Register ("isEnabled", "()Z", "")]
			get {
				// With no parameters, null is passed in place of an argument array; "()Z" reads as
				// no parameters and a boolean result.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isEnabled.()Z", this, null);
			}
		}

		public unsafe global::IO.Sentry.Core.Protocol.SentryId LastEventId {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='getLastEventId' and count(parameter)=0]"
			[Register ("getLastEventId", "()Lio/sentry/core/protocol/SentryId;", "")]
			get {
				// The result is a local reference that GetObject takes over with TransferLocalRef.
				// If a managed wrapper for that Java object already exists, it is returned instead
				// of a new one.
				return GetObject<global::IO.Sentry.Core.Protocol.SentryId> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getLastEventId.()Lio/sentry/core/protocol/SentryId;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='addBreadcrumb' and count(parameter)=2 and parameter[1][@type='io.sentry.core.Breadcrumb'] and parameter[2][@type='java.lang.Object']]"
		[Register ("addBreadcrumb", "(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)V", "")]
		public unsafe void AddBreadcrumb (global::IO.Sentry.Core.Breadcrumb? breadcrumb, global::Java.Lang.Object? hint)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((breadcrumb == null) ? IntPtr.Zero : ((global::Java.Lang.Object) breadcrumb).Handle);
				__args [1] = new JniArgumentValue ((hint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) hint).Handle);
				// Both arguments are Java objects, so only their existing handles are passed and
				// nothing needs deleting; the hint may be any Java object or null.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addBreadcrumb.(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)V", this, __args);
			} finally {
				GC.KeepAlive (breadcrumb);
				GC.KeepAlive (hint);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='bindClient' and count(parameter)=1 and parameter[1][@type='io.sentry.core.ISentryClient']]"
		[Register ("bindClient", "(Lio/sentry/core/ISentryClient;)V", "")]
		public unsafe void BindClient (global::IO.Sentry.Core.ISentryClient? client)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((client == null) ? IntPtr.Zero : ((global::Java.Lang.Object) client).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("bindClient.(Lio/sentry/core/ISentryClient;)V", this, __args);
			} finally {
				GC.KeepAlive (client);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='captureEvent' and count(parameter)=2 and parameter[1][@type='io.sentry.core.SentryEvent'] and parameter[2][@type='java.lang.Object']]"
		[Register ("captureEvent", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", "")]
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureEvent (global::IO.Sentry.Core.SentryEvent? e, global::Java.Lang.Object? hint)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue ((hint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) hint).Handle);
				// CaptureEvent, CaptureException and CaptureMessage share this pattern. They
				// differ only in the signature key and the first argument, and each returns the
				// SentryId that Java hands back.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("captureEvent.(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", this, __args);
				return GetObject<global::IO.Sentry.Core.Protocol.SentryId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (e);
				GC.KeepAlive (hint);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='captureException' and count(parameter)=2 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='java.lang.Object']]"
		[Register ("captureException", "(Ljava/lang/Throwable;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", "")]
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureException (global::Java.Lang.Throwable? throwable, global::Java.Lang.Object? hint)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((throwable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) throwable).Handle);
				__args [1] = new JniArgumentValue ((hint == null) ? IntPtr.Zero : ((global::Java.Lang.Object) hint).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("captureException.(Ljava/lang/Throwable;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", this, __args);
				return GetObject<global::IO.Sentry.Core.Protocol.SentryId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (throwable);
				GC.KeepAlive (hint);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='captureMessage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='io.sentry.core.SentryLevel']]"
		[Register ("captureMessage", "(Ljava/lang/String;Lio/sentry/core/SentryLevel;)Lio/sentry/core/protocol/SentryId;", "")]
		public unsafe global::IO.Sentry.Core.Protocol.SentryId CaptureMessage (string? message, global::IO.Sentry.Core.SentryLevel? level)
		{
			// The message becomes a new Java string that is deleted in the finally block. The
			// level is already a Java object, so it is only kept alive.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue ((level == null) ? IntPtr.Zero : ((global::Java.Lang.Object) level).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("captureMessage.(Ljava/lang/String;Lio/sentry/core/SentryLevel;)Lio/sentry/core/protocol/SentryId;", this, __args);
				return GetObject<global::IO.Sentry.Core.Protocol.SentryId> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
				GC.KeepAlive (level);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='clearBreadcrumbs' and count(parameter)=0]"
		[Register ("clearBreadcrumbs", "()V", "")]
		public unsafe void ClearBreadcrumbs ()
		{
			// No arguments and no result, so neither an argument buffer nor cleanup is needed.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("clearBreadcrumbs.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='clone' and count(parameter)=0]"
		[Register ("clone", "()Lio/sentry/core/IHub;", "")]
		public unsafe global::IO.Sentry.Core.IHub? Clone ()
		{
			// GetObject is asked for the interface type, so the Java result is wrapped as IHub,
			// and a null Java result gives null.
			return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IHub?> (_members.InstanceMethods.InvokeAbstractObjectMethod ("clone.()Lio/sentry/core/IHub;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "")]
		public unsafe void Close ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("close.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='configureScope' and count(parameter)=1 and parameter[1][@type='io.sentry.core.ScopeCallback']]"
		[Register ("configureScope", "(Lio/sentry/core/ScopeCallback;)V", "")]
		public unsafe void ConfigureScope (global::IO.Sentry.Core.IScopeCallback? callback)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Java receives the callback's handle, not a copy, so the callback is kept alive
				// for the whole Java call.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("configureScope.(Lio/sentry/core/ScopeCallback;)V", this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='flush' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("flush", "(J)V", "")]
		public unsafe void Flush (long timeoutMills)
		{
			// A long needs no conversion or cleanup, so there is no try/finally. "(J)V" marks one
			// long parameter and no result, and a value such as 2000 reaches Java as 2000.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new JniArgumentValue (timeoutMills);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("flush.(J)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='popScope' and count(parameter)=0]"
		[Register ("popScope", "()V", "")]
		public unsafe void PopScope ()
		{
			// No managed state links PopScope and PushScope; each is a separate forward to its own
			// Java method.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("popScope.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='pushScope' and count(parameter)=0]"
		[Register ("pushScope", "()V", "")]
		public unsafe void PushScope ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("pushScope.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setExtra' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setExtra", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void SetExtra (string? key, string? value)
		{
			// Each string gets its own local reference, and both are deleted after the call in the
			// finally block, whatever the outcome.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setExtra.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setFingerprint' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("setFingerprint", "(Ljava/util/List;)V", "")]
		public unsafe void SetFingerprint (global::System.Collections.Generic.IList<string?>? fingerprint)
		{
			// The managed list is turned into a local reference to a Java java.util.List of
			// strings. That reference is deleted afterwards, and the managed list is also kept
			// alive until then.
			IntPtr native_fingerprint = JavaList<string?>.ToLocalJniHandle (fingerprint);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fingerprint);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setFingerprint.(Ljava/util/List;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fingerprint);
				GC.KeepAlive (fingerprint);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setLevel' and count(parameter)=1 and parameter[1][@type='io.sentry.core.SentryLevel']]"
		[Register ("setLevel", "(Lio/sentry/core/SentryLevel;)V", "")]
		public unsafe void SetLevel (global::IO.Sentry.Core.SentryLevel? level)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The level is a Java object, so its handle is passed as is, and null becomes a
				// null reference.
				__args [0] = new JniArgumentValue ((level == null) ? IntPtr.Zero : ((global::Java.Lang.Object) level).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setLevel.(Lio/sentry/core/SentryLevel;)V", this, __args);
			} finally {
				GC.KeepAlive (level);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setTag' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setTag", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void SetTag (string? key, string? value)
		{
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				// Handles key and value exactly as SetExtra does; only the Java method key
				// differs.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setTag.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setTransaction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTransaction", "(Ljava/lang/String;)V", "")]
		public unsafe void SetTransaction (string? transaction)
		{
			IntPtr native_transaction = JNIEnv.NewString (transaction);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_transaction);
				// "(Ljava/lang/String;)V" reads as one String parameter and no result.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setTransaction.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_transaction);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='setUser' and count(parameter)=1 and parameter[1][@type='io.sentry.core.protocol.User']]"
		[Register ("setUser", "(Lio/sentry/core/protocol/User;)V", "")]
		public unsafe void SetUser (global::IO.Sentry.Core.Protocol.User? user)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((user == null) ? IntPtr.Zero : ((global::Java.Lang.Object) user).Handle);
				// A null user is passed as a null reference, leaving its handling to the Java
				// method.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setUser.(Lio/sentry/core/protocol/User;)V", this, __args);
			} finally {
				GC.KeepAlive (user);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Hub']/method[@name='withScope' and count(parameter)=1 and parameter[1][@type='io.sentry.core.ScopeCallback']]"
		[Register ("withScope", "(Lio/sentry/core/ScopeCallback;)V", "")]
		public unsafe void WithScope (global::IO.Sentry.Core.IScopeCallback? callback)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Shares the signature and argument handling of ConfigureScope; only the Java
				// method name differs.
				_members.InstanceMethods.InvokeAbstractVoidMethod ("withScope.(Lio/sentry/core/ScopeCallback;)V", this, __args);
			} finally {
				GC.KeepAlive (callback);
			}
		}
	}
}
