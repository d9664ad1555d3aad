/*
 * Exposes a Java object that holds text fields about an operating system and a three-state rooted
 * flag, forwarding each read and write through JNI calls looked up in the class-wide _members
 * table. The string properties share one pattern. Getters convert the Java result and release it.
 * Setters allocate a temporary Java string and delete it in a finally block. Object arguments,
 * such as the rooted Boolean, are passed by their existing handle and only kept alive, since no
 * temporary reference is made for them. Either constructor must bind a Java handle before any
 * member is called.
 */
namespace IO.Sentry.Core.Protocol {

	/// <summary>
	/// <para>An operating system that a device is running.</para>
	/// </summary>
	/// <java-name>io/sentry/core/protocol/OperatingSystem</java-name>
	[global::Android.Runtime.Register ("io/sentry/core/protocol/OperatingSystem", DoNotGenerateAcw=true)]
	public sealed partial class OperatingSystem : global::Java.Lang.Object, IUnknownPropertiesConsumer {

		/// <java-name>TYPE</java-name>
		[global::Android.Runtime.Register ("TYPE")]
		public const string Type = (string) "os";
		/// <summary>
		/// Returns the JNI class handle that _members resolved once from the Java class name.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <java-name>getBuild</java-name>
		public unsafe string? Build {
			[global::Android.Runtime.Register ("getBuild", "()Ljava/lang/String;", "")]
			get {
				// Each string getter in this class takes this shape: find the Java getter by name
				// plus signature, call it on this object, then convert the returned local
				// reference with ownership handed to the conversion.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getBuild.()Ljava/lang/String;", this, null);
				// The null-forgiving operator here changes no run-time behaviour; it only
				// suppresses the nullability warning on the converted result.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setBuild", "(Ljava/lang/String;)V", "")]
			set {
				// Each string setter takes this shape: make a temporary Java string, pass it in a
				// one-slot stack buffer, and delete it in finally so a throwing Java call still
				// releases it.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setBuild.(Ljava/lang/String;)V", this, __args);
				} finally {
					// Deleting promptly matters because local references accumulate until the JNI
					// frame ends, and setters may be called many times in one frame.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getKernelVersion</java-name>
		public unsafe string? KernelVersion {
			[global::Android.Runtime.Register ("getKernelVersion", "()Ljava/lang/String;", "")]
			get {
				// The signature ()Ljava/lang/String; must match the Java getter exactly; a
				// mismatch only shows up when this getter actually runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getKernelVersion.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setKernelVersion", "(Ljava/lang/String;)V", "")]
			set {
				// A null value is passed through to NewString, so clearing the kernel version goes
				// down the same path as setting it.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setKernelVersion.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getName</java-name>
		public unsafe string? Name {
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getName.()Ljava/lang/String;", this, null);
				// The name is read fresh from the Java object on every access; nothing is stored
				// on the managed side between calls.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)V", "")]
			set {
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setName.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getRawDescription</java-name>
		public unsafe string? RawDescription {
			[global::Android.Runtime.Register ("getRawDescription", "()Ljava/lang/String;", "")]
			get {
				// Same lookup-and-convert steps as the other string getters, keyed on
				// getRawDescription and its String signature.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getRawDescription.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setRawDescription", "(Ljava/lang/String;)V", "")]
			set {
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					// The setter's key differs from the getter's in both name and signature,
					// (Ljava/lang/String;)V taking a String and returning nothing.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setRawDescription.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getVersion</java-name>
		public unsafe string? Version {
			[global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "")]
			get {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getVersion.()Ljava/lang/String;", this, null);
				// The converted string is independent of the local reference, which the conversion
				// has already released by the time it is returned.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setVersion", "(Ljava/lang/String;)V", "")]
			set {
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					// Stack buffer and local reference both end with this call, so nothing from
					// the argument outlives the setter.
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setVersion.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='OperatingSystem']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// Turns the dictionary into a Java map of String keys to Java objects, matching the
			// (Ljava/util/Map;)V signature.
			var native_unknown = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_unknown);
				// The managed dictionary stays alive until after the Java call, even though its
				// temporary map reference has already been deleted just above.
				global::System.GC.KeepAlive (unknown);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='OperatingSystem']/method[@name='isRooted' and count(parameter)=0]"
		[global::Android.Runtime.Register ("isRooted", "()Ljava/lang/Boolean;", "")]
		public unsafe global::Java.Lang.Boolean? IsRooted ()
		{
			// The Java side returns a boxed Boolean, so the result can be true, false or null, and
			// null has to be handled apart from false.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("isRooted.()Ljava/lang/Boolean;", this, null);
			// GetObject wraps the returned reference in a Java.Lang.Boolean peer and takes over
			// the local reference.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='OperatingSystem']/method[@name='setRooted' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
		[global::Android.Runtime.Register ("setRooted", "(Ljava/lang/Boolean;)V", "")]
		public unsafe void SetRooted (global::Java.Lang.Boolean? rooted)
		{
			// No temporary reference is made here, because the Boolean already has its own handle,
			// so there is nothing to delete in finally.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null argument becomes a zero handle, which Java receives as null; any other
				// value passes its existing peer handle as it is.
				__args [0] = new global::Java.Interop.JniArgumentValue ((rooted == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) rooted).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setRooted.(Ljava/lang/Boolean;)V", this, __args);
			} finally {
				// Keeps the Boolean peer alive until the call returns, since only its raw handle
				// went into the argument buffer and nothing else here holds the managed object.
				global::System.GC.KeepAlive (rooted);
			}
		}

		/// <summary>
		/// Resolves every JNI lookup for this class; the first argument must be the Java class that
		/// owns the methods called above.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sentry/core/protocol/OperatingSystem", typeof (global::IO.Sentry.Core.Protocol.OperatingSystem));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands base-class code the same shared table, so its lookups target this Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// Same handle as class_ref, both coming from _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, which is always OperatingSystem here.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference as this type; transfer tells whether ownership of
		/// javaReference moves to the wrapper.
		/// </summary>
		internal OperatingSystem (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='OperatingSystem']/constructor[@name='OperatingSystem' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe OperatingSystem () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle already set during base construction means a Java object is bound, so a
			// second one is not created.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Starts creating a Java instance for the runtime type, using the no-argument ()V
				// signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Attaches the new reference and takes ownership of it before creation is
				// finished.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Must use the same ()V signature as StartCreateInstance so both steps refer to
				// one constructor.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
