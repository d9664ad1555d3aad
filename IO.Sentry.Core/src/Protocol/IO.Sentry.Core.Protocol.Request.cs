/*
 * Exposes a Java request record whose fields come in three shapes: strings, string-to-string maps
 * and one untyped Java object. Each field is read and written through JNI calls resolved by the
 * class-wide _members table. Strings travel as a temporary Java string that is deleted in finally.
 * Maps travel as a temporary Java map that is deleted in finally, with the managed dictionary kept
 * alive. The untyped object is passed by its own handle and only kept alive. Getters take over the
 * returned local reference when converting it, and either constructor must bind a Java handle
 * before any property is used.
 */
namespace IO.Sentry.Core.Protocol {

	/// <summary>
	/// <para>Describes a Request that was made to produce these events.</para>
	/// </summary>
	/// <java-name>io/sentry/core/protocol/Request</java-name>
	[global::Android.Runtime.Register ("io/sentry/core/protocol/Request", DoNotGenerateAcw=true)]
	public sealed partial class Request : global::Java.Lang.Object, IUnknownPropertiesConsumer {
		/// <summary>
		/// Returns the JNI class handle held by _members for this Java class.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared table so that base-class code resolves its JNI lookups against this
		/// Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override nint ThresholdClass {
			// The JNI class handle, identical to class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type recorded in _members, which is always Request because the class is
			// sealed.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java reference; transfer decides whether this wrapper takes
		/// ownership of javaReference.
		/// </summary>
		internal Request (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Request']/constructor[@name='Request' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Request () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// When the base constructor has already bound a Java object, the method returns at
			// once so no second Java instance is made.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Begins creating the Java object for the runtime type with the no-argument ()V
				// constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Taking ownership of the local reference here ties the new Java object to this
				// wrapper before creation completes.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Finishes with the same ()V signature that started creation; after this the
				// properties below can be called.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <java-name>getCookies</java-name>
		public unsafe string? Cookies {
			[global::Android.Runtime.Register ("getCookies", "()Ljava/lang/String;", "")]
			get {
				// Looks up getCookies by name plus signature and calls it on this object; the
				// conversion below takes over the returned local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getCookies.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setCookies", "(Ljava/lang/String;)V", "")]
			set {
				// A temporary Java string that the finally block deletes, including when the Java
				// setter throws.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setCookies.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getData</java-name>
		public unsafe global::Java.Lang.Object? Data {
			[global::Android.Runtime.Register ("getData", "()Ljava/lang/Object;", "")]
			get {
				// Data is untyped, so GetObject returns a general Java.Lang.Object peer for
				// whatever Java object comes back, taking over its local reference.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getData.()Ljava/lang/Object;", this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setData", "(Ljava/lang/Object;)V", "")]
			set {
				// No temporary reference is created for this argument, so the finally block only
				// keeps the value alive and deletes nothing.
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					// A null value becomes a zero handle, which Java sees as null; otherwise the
					// value's own handle is passed directly.
					__args [0] = new global::Java.Interop.JniArgumentValue ((value == null) ? global::System.IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setData.(Ljava/lang/Object;)V", this, __args);
				} finally {
					// Keeps the passed object reachable until setData returns, since only its raw
					// handle went into the argument buffer.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <java-name>getEnvs</java-name>
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? Envs {
			[global::Android.Runtime.Register ("getEnvs", "()Ljava/util/Map;", "")]
			get {
				// Returns the Java map wrapped as a string-to-string dictionary, taking over the
				// local reference from the call.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getEnvs.()Ljava/util/Map;", this, null);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setEnvs", "(Ljava/util/Map;)V", "")]
			set {
				// The managed dictionary becomes a Java map local reference, which the finally
				// block deletes after setEnvs returns or throws.
				var native_value = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setEnvs.(Ljava/util/Map;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					// The managed dictionary is kept alive past the call even after its temporary
					// map reference has been deleted.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <java-name>getHeaders</java-name>
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? Headers {
			[global::Android.Runtime.Register ("getHeaders", "()Ljava/util/Map;", "")]
			get {
				// Same map conversion as Envs, keyed on getHeaders with the ()Ljava/util/Map;
				// signature.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getHeaders.()Ljava/util/Map;", this, null);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setHeaders", "(Ljava/util/Map;)V", "")]
			set {
				// Converts the headers dictionary to a temporary Java map for the single Map
				// parameter.
				var native_value = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setHeaders.(Ljava/util/Map;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					// Holds the managed headers dictionary alive until setHeaders has returned.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <java-name>getMethod</java-name>
		public unsafe string? Method {
			[global::Android.Runtime.Register ("getMethod", "()Ljava/lang/String;", "")]
			get {
				// Reads the method text through getMethod, converting and releasing the returned
				// reference in one step.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getMethod.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setMethod", "(Ljava/lang/String;)V", "")]
			set {
				// The Java string for setMethod is owned here and deleted in finally.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setMethod.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getOthers</java-name>
		public unsafe global::System.Collections.Generic.IDictionary<string, string>? Others {
			[global::Android.Runtime.Register ("getOthers", "()Ljava/util/Map;", "")]
			get {
				// Reads the Others map in the same way as Envs and Headers, wrapping the returned
				// Java map.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getOthers.()Ljava/util/Map;", this, null);
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setOthers", "(Ljava/util/Map;)V", "")]
			set {
				// Temporary Java map for setOthers, deleted in finally like the other map setters.
				var native_value = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setOthers.(Ljava/util/Map;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <java-name>getQueryString</java-name>
		public unsafe string? QueryString {
			[global::Android.Runtime.Register ("getQueryString", "()Ljava/lang/String;", "")]
			get {
				// Reads the query string; the null-forgiving operator only silences a nullability
				// warning and adds no run-time check.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getQueryString.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setQueryString", "(Ljava/lang/String;)V", "")]
			set {
				// Temporary Java string for setQueryString, released in finally whether or not the
				// call succeeds.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setQueryString.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <java-name>getUrl</java-name>
		public unsafe string? Url {
			[global::Android.Runtime.Register ("getUrl", "()Ljava/lang/String;", "")]
			get {
				// Reads the URL through getUrl, handing the returned local reference to the
				// conversion.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("getUrl.()Ljava/lang/String;", this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
			[global::Android.Runtime.Register ("setUrl", "(Ljava/lang/String;)V", "")]
			set {
				// Temporary Java string for setUrl, passed in the one-slot stack buffer and
				// deleted in finally.
				var native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setUrl.(Ljava/lang/String;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='Request']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// Converts the dictionary of String keys to Java objects into a temporary Java map for
			// acceptUnknownProperties.
			var native_unknown = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_unknown);
				// Keeps the managed dictionary alive until after the Java call, after its map
				// reference has been deleted.
				global::System.GC.KeepAlive (unknown);
			}
		}

		/// <summary>
		/// Declared after the members that use it, but as a static field initializer it runs when
		/// the type is initialized, before any constructor or property can read it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("io/sentry/core/protocol/Request", typeof (global::IO.Sentry.Core.Protocol.Request));
	}
}
