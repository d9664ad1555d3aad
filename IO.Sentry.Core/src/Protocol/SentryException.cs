/*
 * Exposes a Java io/sentry/core/protocol/SentryException object to .NET through JNI. It gives
 * access to three strings (Module, Type, Value), a nullable thread id, and links to a Mechanism
 * object and a SentryStackTrace object, plus a way to pass it extra properties. No field holds
 * data on the managed side, and every getter and setter reaches the Java object through a method
 * looked up in _members by name and signature. String setters create local references that a
 * finally block deletes. Object-valued setters pass the argument's existing handle and keep the
 * argument alive until Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Protocol {

	[global::Android.Runtime.Register ("io/sentry/core/protocol/SentryException", DoNotGenerateAcw=true)]
	public sealed class SentryException : global::Java.Lang.Object, IUnknownPropertiesConsumer {
		/// <summary>
		/// Member cache for io/sentry/core/protocol/SentryException. class_ref and the Threshold
		/// overrides below all read their handle or type from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/protocol/SentryException", typeof (SentryException));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class at which this wrapper is bound, taken from the same cached peer
		/// type as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets the runtime wrap a Java SentryException that already exists without running the
		/// Java constructor.
		/// </summary>
		internal SentryException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/constructor[@name='SentryException' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SentryException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means the Java object exists and this body runs for it.
			// Making another object here would leave two Java objects for one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The wrapper takes the created object's reference before FinishCreateInstance
				// runs, because that call is made on this instance and needs Handle set.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		public unsafe global::IO.Sentry.Core.Protocol.Mechanism? Mechanism {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getMechanism' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMechanism", "()Lio/sentry/core/protocol/Mechanism;", "")]
			get {
				try {
					// GetObject wraps the returned Mechanism and can reuse an existing wrapper for
					// the same Java object. It yields null when Java returns null.
					return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.Mechanism> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getMechanism.()Lio/sentry/core/protocol/Mechanism;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setMechanism' and count(parameter)=1 and parameter[1][@type='io.sentry.core.protocol.Mechanism']]"
			[global::Android.Runtime.Register ("setMechanism", "(Lio/sentry/core/protocol/Mechanism;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Mechanism is typed as a wrapper class, so value.Handle is read directly with
					// no cast. A null value is sent as a JNI null.
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setMechanism.(Lio/sentry/core/protocol/Mechanism;)V", this, __args);
				} finally {
					// value must stay reachable until setMechanism returns, or its finalizer could
					// release the handle Java was just given.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe string Module {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getModule' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getModule", "()Ljava/lang/String;", "")]
			get {
				try {
					// The Module string arrives as a local reference that GetString converts and
					// then deletes. A Java null reads as null.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getModule.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setModule' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setModule", "(Ljava/lang/String;)V", "")]
			set {
				// Created before the try so that the finally block always has the reference to
				// delete once setModule has run or thrown.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setModule.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public unsafe global::IO.Sentry.Core.Protocol.SentryStackTrace? Stacktrace {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getStacktrace' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getStacktrace", "()Lio/sentry/core/protocol/SentryStackTrace;", "")]
			get {
				try {
					// Same wrapping as Mechanism, for the SentryStackTrace the Java object
					// returns; a Java null gives null.
					return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryStackTrace> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getStacktrace.()Lio/sentry/core/protocol/SentryStackTrace;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setStacktrace' and count(parameter)=1 and parameter[1][@type='io.sentry.core.protocol.SentryStackTrace']]"
			[global::Android.Runtime.Register ("setStacktrace", "(Lio/sentry/core/protocol/SentryStackTrace;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The stack trace is passed by its existing handle too. No local reference is
					// made, so clean-up is only the KeepAlive below.
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setStacktrace.(Lio/sentry/core/protocol/SentryStackTrace;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe global::Java.Lang.Long ThreadId {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getThreadId' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getThreadId", "()Ljava/lang/Long;", "")]
			get {
				try {
					// ThreadId is a boxed Long, so it can be null. A caller that needs a long
					// value must check for null before reading it.
					return global::Java.Lang.Object.GetObject<Java.Lang.Long> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getThreadId.()Ljava/lang/Long;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setThreadId' and count(parameter)=1 and parameter[1][@type='java.lang.Long']]"
			[global::Android.Runtime.Register ("setThreadId", "(Ljava/lang/Long;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Long is a Java object wrapper, so its own Handle is passed. null goes to
					// Java as null, and nothing needs freeing.
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setThreadId.(Ljava/lang/Long;)V", this, __args);
				} finally {
					// KeepAlive covers the boxed Long for the whole Java call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe string Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getType' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getType", "()Ljava/lang/String;", "")]
			get {
				try {
					// Type is read as a Java String and converted; a Java null gives null.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getType.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setType", "(Ljava/lang/String;)V", "")]
			set {
				// Same ownership as Module: this setter creates the reference and is the one that
				// must delete it.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setType.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public unsafe string Value {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='getValue' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getValue", "()Ljava/lang/String;", "")]
			get {
				try {
					// Value follows the same string handling as Module and Type, through getValue
					// and setValue.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getValue.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='setValue' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setValue", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setValue.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryException']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// The dictionary is handed over as a local java.util.Map reference that lives only for
			// this call; a null dictionary becomes a JNI null.
			IntPtr native_unknown = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				// The Map reference is deleted first, and unknown is kept alive up to this point,
				// so neither is released while Java may still read it.
				JNIEnv.DeleteLocalRef (native_unknown);
				global::System.GC.KeepAlive (unknown);
			}
		}

	}
}
