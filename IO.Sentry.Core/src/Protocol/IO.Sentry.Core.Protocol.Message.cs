/*
 * Wraps a Java message object so managed code can read and change its formatted text, its raw
 * message and its list of string parameters. Each member forwards to a Java method through the JNI
 * lookup table in _members, which is built once for the class from the Java class name and this
 * managed type. Getters take over the local reference returned by the Java call and convert it.
 * Setters build a temporary Java argument, make the call, and free that argument in a finally
 * block.
 */
namespace IO.Sentry.Core.Protocol {

	/// <summary>
	/// <para>A message with parameters (useful for grouping in Sentry).</para>
	/// </summary>
	/// <java-name>io/sentry/core/protocol/Message</java-name>
	[global::Android.Runtime.Register ("io/sentry/core/protocol/Message", DoNotGenerateAcw=true)]
	public sealed partial class Message : global::Java.Lang.Object, IUnknownPropertiesConsumer {
		/// <summary>
		/// Returns the JNI class handle held by _members, the same value ThresholdClass reports; it
		/// comes from the Java class name, not from any instance.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <java-name>getFormatted</java-name>
		public unsafe string? Formatted {
			[global::Android.Runtime.Register ("getFormatted", "()Ljava/lang/String;", "")]
			get {
				// The key joins the Java method name and its JNI signature, here no arguments and
				// a String result; both halves must match the Java method exactly or the method
				// cannot be found when this getter runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getFormatted.()Ljava/lang/String;", this, null);
				// TransferLocalRef lets the conversion take over the returned local reference and
				// release it once the .NET string is built, so the getter needs no DeleteLocalRef
				// of its own.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setFormatted", "(Ljava/lang/String;)V", "")]
			set {
				// Creates a Java string as a local reference that this setter owns until the
				// finally block deletes it.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					// A one-slot argument buffer on the stack, sized to the single String
					// parameter in the signature and valid only for this call.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setFormatted.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Runs even when the Java call throws, so a failed assignment does not leave
					// its local reference behind.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getParams</java-name>
		public unsafe global::System.Collections.Generic.IList<string>? Params {
			[global::Android.Runtime.Register ("getParams", "()Ljava/util/List;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getParams.()Ljava/util/List;", this, null);
				// Wraps the returned Java list as an IList<string>, taking over its local
				// reference in the same way as the string getter.
				return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setParams", "(Ljava/util/List;)V", "")]
			set {
				// Turns the managed list into a Java list reference, which the finally block
				// deletes after the call.
				var native_value = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setParams.(Ljava/util/List;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					// Keeps the managed list reachable until the Java call has returned, so the
					// garbage collector cannot reclaim it while the call is in progress.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Message']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// Converts the dictionary into a Java map reference; the cleanup in finally deletes
			// that reference and then keeps the managed dictionary alive, as the Params setter
			// does.
			var native_unknown = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_unknown);
				global::System.GC.KeepAlive (unknown);
			}
		}

		/// <summary>
		/// Shared by every instance; the Java class name and the type argument must both name this
		/// class, since method calls, class_ref and the threshold members all resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sentry/core/protocol/Message", typeof (global::IO.Sentry.Core.Protocol.Message));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		internal Message (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Message']/constructor[@name='Message' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Message () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this wrapper, so creating
			// a second Java instance is skipped.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Starts creating the Java object for the runtime type; because the class is
				// sealed, that type is always Message.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Binding the reference before FinishCreateInstance means this wrapper already
				// owns the handle while the no-argument Java constructor completes.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Message']/method[@name='getMessage' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getMessage", "()Ljava/lang/String;", "")]
		public unsafe string? GetMessage ()
		{
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getMessage.()Ljava/lang/String;", this, null);
			// The null-forgiving operator only silences the compiler's nullability warning; it
			// adds no run-time check on the returned value.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Message']/method[@name='setMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setMessage", "(Ljava/lang/String;)V", "")]
		public unsafe void SetMessage (string? message)
		{
			// Same pattern as the Formatted setter: a temporary Java string is passed to
			// setMessage and deleted in finally whether or not the call succeeds.
			var native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_message);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setMessage.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}
	}
}
