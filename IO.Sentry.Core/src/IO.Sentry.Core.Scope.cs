/*
 * Exposes a Java scope object to managed code by forwarding every constructor, property and method
 * over JNI to the Java instance held in Handle. Each call goes through the static _members table,
 * which finds the Java method by name and JNI signature string, so a signature that doesn't match
 * the Java class fails when the call is made. Arguments are turned into JNI references before the
 * call, and any local references made here are deleted afterwards. Returned references are given
 * to wrappers with TransferLocalRef, so the wrapper takes them over. Apart from _members, the
 * class declares no fields of its own.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {

	// Metadata.xml XPath class reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']"
	[global::Android.Runtime.Register ("io/sentry/core/Scope", DoNotGenerateAcw=true)]
	public sealed class Scope : global::Java.Lang.Object, global::Java.Lang.ICloneable {
		/// <summary>
		/// Handle to the Java class itself, not to an instance, taken from the same _members table
		/// as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base class this type's member table, so base-class helpers
		/// resolve methods against io/sentry/core/Scope.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java class handle the base class uses as this wrapper's own class; it is the same value
		/// class_ref returns.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Managed type registered in _members, the counterpart of ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer tells whether this wrapper takes over
		/// the given reference or leaves it with the caller.
		/// </summary>
		internal Scope (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/constructor[@name='Scope' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(I)V", "")]
		public unsafe Scope (int maxBreadcrumb) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already bound to this peer, so no second
			// Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			var __args = stackalloc JniArgumentValue [1];
			// maxBreadcrumb is passed unchanged as a Java int; no range check is made here.
			__args [0] = new JniArgumentValue (maxBreadcrumb);
			// Creation runs in three steps in this order: StartCreateInstance builds the Java
			// object with the (I)V constructor, SetHandle binds it to this peer and takes over the
			// local reference, then FinishCreateInstance completes the pairing.
			var __r = _members.InstanceMethods.StartCreateInstance ("(I)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/constructor[@name='Scope' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='io.sentry.core.SentryOptions.BeforeBreadcrumbCallback']]"
		[global::Android.Runtime.Register (".ctor", "(ILio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;)V", "")]
		public unsafe Scope (int maxBreadcrumb, global::IO.Sentry.Core.SentryOptions.IBeforeBreadcrumbCallback? beforeBreadcrumbCallback) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (maxBreadcrumb);
				// A null callback is sent as a zero handle, which is Java null; any other callback
				// must derive from Java.Lang.Object, since the cast throws InvalidCastException
				// otherwise.
				__args [1] = new JniArgumentValue ((beforeBreadcrumbCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) beforeBreadcrumbCallback).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(ILio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ILio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;)V", this, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java constructor returns, so its
				// handle stays valid for the whole call.
				global::System.GC.KeepAlive (beforeBreadcrumbCallback);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getExtras' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object?>? Extras {
			[global::Android.Runtime.Register ("getExtras", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getExtras.()Ljava/util/Map;";
			try {
					// The Java map comes back as a local reference that JavaDictionary takes over;
					// values are typed only as Java.Lang.Object, so callers convert them
					// themselves.
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaDictionary <string, global::Java.Lang.Object?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getFingerprint' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IList<string>? Fingerprint {
			[global::Android.Runtime.Register ("getFingerprint", "()Ljava/util/List;", "")]
			get {
				const string __id = "getFingerprint.()Ljava/util/List;";
			try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setFingerprint", "(Ljava/util/List;)V", "")]
			set {
				const string __id = "setFingerprint.(Ljava/util/List;)V";
				// Turns the managed list into a new Java list local reference, which the finally
				// block deletes whether or not the Java call throws, since JNI local references
				// are a limited per-frame resource.
				IntPtr native_value = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					// Keeps the managed list reachable until the Java call has finished with the
					// handle made from it.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getLevel' and count(parameter)=0]"
		public unsafe global::IO.Sentry.Core.SentryLevel? Level {
			[global::Android.Runtime.Register ("getLevel", "()Lio/sentry/core/SentryLevel;", "")]
			get {
				const string __id = "getLevel.()Lio/sentry/core/SentryLevel;";
			try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Wraps the returned SentryLevel reference and takes over its ownership.
					return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setLevel", "(Lio/sentry/core/SentryLevel;)V", "")]
			set {
				const string __id = "setLevel.(Lio/sentry/core/SentryLevel;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null level is sent as Java null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getTags' and count(parameter)=0]"
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? Tags {
			[global::Android.Runtime.Register ("getTags", "()Ljava/util/Map;", "")]
			get {
				const string __id = "getTags.()Ljava/util/Map;";
			try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Unlike Extras, both keys and values of this map are read as strings.
					return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getTransaction' and count(parameter)=0]"
		public unsafe string? Transaction {
			[global::Android.Runtime.Register ("getTransaction", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getTransaction.()Ljava/lang/String;";
			try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// GetString copies the Java string into a managed string and, because of
					// TransferLocalRef, releases the local reference.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setTransaction", "(Ljava/lang/String;)V", "")]
			set {
				const string __id = "setTransaction.(Ljava/lang/String;)V";
				// Makes a fresh Java string from value and deletes it in finally; no KeepAlive is
				// needed because no managed wrapper's handle is passed.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='getUser' and count(parameter)=0]"
		public unsafe global::IO.Sentry.Core.Protocol.User? User {
			[global::Android.Runtime.Register ("getUser", "()Lio/sentry/core/protocol/User;", "")]
			get {
				const string __id = "getUser.()Lio/sentry/core/protocol/User;";
			try {
					var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.User> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setUser", "(Lio/sentry/core/protocol/User;)V", "")]
			set {
				const string __id = "setUser.(Lio/sentry/core/protocol/User;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null user is sent as Java null; KeepAlive below keeps the User wrapper's
					// handle valid until setUser returns.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='addBreadcrumb' and count(parameter)=1 and parameter[1][@type='io.sentry.core.Breadcrumb']]"
		[global::Android.Runtime.Register ("addBreadcrumb", "(Lio/sentry/core/Breadcrumb;)V", "")]
		public unsafe void AddBreadcrumb (global::IO.Sentry.Core.Breadcrumb? breadcrumb)
		{
			const string __id = "addBreadcrumb.(Lio/sentry/core/Breadcrumb;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The breadcrumb's handle is read just before the call, and the KeepAlive after it
				// stops the wrapper from being collected while Java still uses that handle.
				__args [0] = new JniArgumentValue ((breadcrumb == null) ? IntPtr.Zero : ((global::Java.Lang.Object) breadcrumb).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (breadcrumb);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='clearBreadcrumbs' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clearBreadcrumbs", "()V", "")]
		public unsafe void ClearBreadcrumbs ()
		{
			const string __id = "clearBreadcrumbs.()V";
			try {
				// No arguments are passed, so there are no references to release afterwards.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='clone' and count(parameter)=0]"
		[global::Android.Runtime.Register ("clone", "()Lio/sentry/core/Scope;", "")]
		public unsafe global::IO.Sentry.Core.Scope? Clone ()
		{
			const string __id = "clone.()Lio/sentry/core/Scope;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The returned Scope wraps whatever object the Java clone method returns and takes
				// over its local reference.
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Scope> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='setExtra' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setExtra", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void SetExtra (string key, string value)
		{
			const string __id = "setExtra.(Ljava/lang/String;Ljava/lang/String;)V";
			// Key and value each become a Java string local reference, and both are deleted in
			// finally after the call.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='Scope']/method[@name='setTag' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setTag", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void SetTag (string key, string value)
		{
			const string __id = "setTag.(Ljava/lang/String;Ljava/lang/String;)V";
			// Same marshalling as SetExtra; only the Java method invoked differs.
			IntPtr native_key = JNIEnv.NewString (key);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Single static table that binds this wrapper to the Java class io/sentry/core/Scope.
		/// Every member above resolves its JNI method through it. As a static field initializer it
		/// is set before any of them can run.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/Scope", typeof (global::IO.Sentry.Core.Scope));
	}
}
