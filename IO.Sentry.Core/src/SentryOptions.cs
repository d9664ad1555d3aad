/*
 * Binds the Java class io.sentry.core.SentryOptions to .NET through JNI, with calls going in both
 * directions. Each managed property or Add method builds a method key of the form
 * "name.signature", packs its argument into a stack-allocated JNI value and calls the Java method
 * through the shared static _members table, then turns the returned reference into a managed
 * wrapper or string. Each accessor and Add method also has a lazily built delegate and a static n_
 * entry point, named in its Register attribute, so Java calls on a managed subclass reach the
 * overriding .NET member. Two nested invoker classes wrap Java objects that implement the callback
 * interfaces so managed code can call their execute method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
    /// <summary>
    /// Binds the managed type to the Java class named in the attribute; DoNotGenerateAcw=true means
    /// no Java callable wrapper is produced for this class itself because the Java class already
    /// exists, while managed subclasses still get their own.
    /// </summary>
    [global::Android.Runtime.Register ("io/sentry/core/SentryOptions", DoNotGenerateAcw=true)]
    public class SentryOptions : Java.Lang.Object {
        /// <summary>
        /// Raw JNI class handle of io/sentry/core/SentryOptions, taken from the shared member
        /// table, so it resolves the same class object that every instance call below is dispatched
        /// through.
        /// </summary>
        internal static nint class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        /// <summary>
        /// Hands the base Java.Lang.Object this class's own member table; without the override, the
        /// base would look up methods against its own Java type instead of SentryOptions.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }
        /// <summary>
        /// Class handle the base object machinery pairs with this binding, used with ThresholdType
        /// to tell a direct instance of the Java class from a managed subclass.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override nint ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }
        /// <summary>
        /// Managed type registered in _members, which is SentryOptions itself; a subclass instance
        /// reports a different runtime type than this, and that is how the runtime tells the two
        /// apart.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Wraps a Java object that already exists; the runtime uses it when a Java reference must
        /// become a managed peer, and transfer says whether the new wrapper takes over the incoming
        /// reference or leaves it with the caller.
        /// </summary>
        protected SentryOptions (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {
        }
        /// <summary>
        /// Creates a new Java SentryOptions through its no-argument constructor, whose JNI
        /// signature "()V" means no parameters and a void return. The base is given a zero handle
        /// so that nothing is bound until the steps below run.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe SentryOptions () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle can already be present when Java itself built the object and the runtime
            // then created this managed peer for it; creating a second Java object here would
            // orphan the first, so construction stops.
            if (Handle != IntPtr.Zero) {
                return;
            }
            // Passing the runtime type rather than typeof(SentryOptions) lets a managed subclass
            // create an instance of its own Java wrapper class instead of the plain Java class.
            Java.Interop.JniObjectReference native__p = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
            // Binds the new reference to this wrapper before construction finishes;
            // TransferLocalRef lets the wrapper adopt the local reference, so no separate release
            // is needed here.
            SetHandle (native__p.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            // Completes construction after the handle is set, so any overridden member the Java
            // constructor calls can already find this managed instance; reversing the order with
            // SetHandle would leave such calls without a peer.
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }
        /// <summary>
        /// Cache for the marshalling delegate behind the Java getBeforeBreadcrumb callback; it
        /// stays null until the runtime first asks for it.
        /// </summary>
        static Delegate cb_getBeforeBreadcrumb;
        /// <summary>
        /// Named as the connector in the getter's Register attribute; the runtime calls it when a
        /// managed subclass is registered, and it builds the delegate only once, after which every
        /// later request gets the cached instance.
        /// </summary>
        static Delegate GetGetBeforeBreadcrumbHandler ()
        {
            if (cb_getBeforeBreadcrumb == null)
                cb_getBeforeBreadcrumb = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBeforeBreadcrumb);
            return cb_getBeforeBreadcrumb;
        }

        /// <summary>
        /// Java-to-managed entry for getBeforeBreadcrumb. It receives the JNI environment and the
        /// Java receiver, reads the managed property, which may be overridden, and returns a local
        /// reference that Java's native frame releases on return.
        /// </summary>
        static IntPtr n_GetBeforeBreadcrumb (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer because the receiver reference belongs to the JNI caller; the wrapper
            // must not delete it. The null-forgiving operator assumes a managed peer exists for
            // any object routed here.
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Converts the managed callback back into a new local JNI reference so Java gets an
            // object it can use after this method returns.
            return JNIEnv.ToLocalJniHandle (__this.BeforeBreadcrumb);
        }

        /// <summary>
        /// Delegate cache for setBeforeBreadcrumb, filled on first request in the same lazy way as
        /// the getter's cache.
        /// </summary>
        static Delegate cb_setBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_;
        static Delegate GetSetBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_Handler ()
        {
            if (cb_setBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_ == null)
                cb_setBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_);
            return cb_setBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_;
        }

        /// <summary>
        /// Java-to-managed entry for setBeforeBreadcrumb: both incoming references are borrowed
        /// from the caller, turned into managed objects and assigned through the virtual property,
        /// so an override in a subclass sees the value.
        /// </summary>
        static void n_SetBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beforeBreadcrumb)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Resolves the argument as the callback interface; a Java object without a managed
            // implementation is wrapped by IBeforeBreadcrumbCallbackInvoker, which is named in the
            // interface's Register attribute.
            SentryOptions.IBeforeBreadcrumbCallback? beforeBreadcrumb = global::Java.Lang.Object.GetObject<SentryOptions.IBeforeBreadcrumbCallback> (native_beforeBreadcrumb, JniHandleOwnership.DoNotTransfer);
            __this.BeforeBreadcrumb = beforeBreadcrumb;
        }

        static Delegate cb_getBeforeSend;
        static Delegate GetGetBeforeSendHandler ()
        {
            if (cb_getBeforeSend == null)
                cb_getBeforeSend = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBeforeSend);
            return cb_getBeforeSend;
        }

        /// <summary>
        /// Same path as the breadcrumb getter, but for the BeforeSend callback: it reads the
        /// managed property and hands Java a fresh local reference.
        /// </summary>
        static IntPtr n_GetBeforeSend (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.BeforeSend);
        }

        static Delegate cb_setBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_;
        static Delegate GetSetBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_Handler ()
        {
            if (cb_setBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_ == null)
                cb_setBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_);
            return cb_setBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_;
        }

        /// <summary>
        /// Assigns the Java-side BeforeSend argument through the managed property after wrapping it
        /// as IBeforeSendCallback; the borrowed references are left for the caller to release.
        /// </summary>
        static void n_SetBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_beforeSend)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            SentryOptions.IBeforeSendCallback? beforeSend = global::Java.Lang.Object.GetObject<SentryOptions.IBeforeSendCallback> (native_beforeSend, JniHandleOwnership.DoNotTransfer);
            __this.BeforeSend = beforeSend;
        }

        static Delegate cb_getCacheDirPath;
        static Delegate GetGetCacheDirPathHandler ()
        {
            if (cb_getCacheDirPath == null)
                cb_getCacheDirPath = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCacheDirPath);
            return cb_getCacheDirPath;
        }

        /// <summary>
        /// String getters answer Java with a new Java string built from the managed value, instead
        /// of a handle to an existing object.
        /// </summary>
        static IntPtr n_GetCacheDirPath (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.CacheDirPath);
        }

        static Delegate cb_setCacheDirPath_Ljava_lang_String_;
        static Delegate GetSetCacheDirPath_Ljava_lang_String_Handler ()
        {
            if (cb_setCacheDirPath_Ljava_lang_String_ == null)
                cb_setCacheDirPath_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCacheDirPath_Ljava_lang_String_);
            return cb_setCacheDirPath_Ljava_lang_String_;
        }

        /// <summary>
        /// Java-to-managed entry for setCacheDirPath; the Java string is copied into a managed
        /// string before the property is set.
        /// </summary>
        static void n_SetCacheDirPath_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cacheDirPath)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // DoNotTransfer leaves the Java string reference with the caller, since JNI arguments
            // are not owned by the callee.
            string? cacheDirPath = JNIEnv.GetString (native_cacheDirPath, JniHandleOwnership.DoNotTransfer);
            __this.CacheDirPath = cacheDirPath;
        }

        static Delegate cb_getCacheDirSize;
        static Delegate GetGetCacheDirSizeHandler ()
        {
            if (cb_getCacheDirSize == null)
                cb_getCacheDirSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCacheDirSize);
            return cb_getCacheDirSize;
        }

        /// <summary>
        /// Primitive values need no reference handling, so the int from the property goes straight
        /// back to Java as the JNI return value.
        /// </summary>
        static int n_GetCacheDirSize (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.CacheDirSize;
        }

        static Delegate cb_setCacheDirSize_I;
        static Delegate GetSetCacheDirSize_IHandler ()
        {
            if (cb_setCacheDirSize_I == null)
                cb_setCacheDirSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCacheDirSize_I);
            return cb_setCacheDirSize_I;
        }

        /// <summary>
        /// The int arrives by value from Java and is assigned directly; no wrapper or reference
        /// release is involved.
        /// </summary>
        static void n_SetCacheDirSize_I (IntPtr jnienv, IntPtr native__this, int cacheDirSize)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.CacheDirSize = cacheDirSize;
        }

        static Delegate cb_isDebug;
        static Delegate GetIsDebugHandler ()
        {
            if (cb_isDebug == null)
                cb_isDebug = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsDebug);
            return cb_isDebug;
        }

        /// <summary>
        /// Boolean entry for isDebug; the getter follows the Java naming used in the Register
        /// attribute, while the managed property is named Debug.
        /// </summary>
        static bool n_IsDebug (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.Debug;
        }

        static Delegate cb_setDebug_Z;
        static Delegate GetSetDebug_ZHandler ()
        {
            if (cb_setDebug_Z == null)
                cb_setDebug_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetDebug_Z);
            return cb_setDebug_Z;
        }

        /// <summary>
        /// Sets Debug from Java; like the other primitive setters, it only resolves the receiver
        /// and assigns.
        /// </summary>
        static void n_SetDebug_Z (IntPtr jnienv, IntPtr native__this, bool debug)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Debug = debug;
        }

        static Delegate cb_getDiagnosticLevel;
        static Delegate GetGetDiagnosticLevelHandler ()
        {
            if (cb_getDiagnosticLevel == null)
                cb_getDiagnosticLevel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDiagnosticLevel);
            return cb_getDiagnosticLevel;
        }

        /// <summary>
        /// DiagnosticLevel is a Java object of type SentryLevel rather than a primitive, so it
        /// travels to Java as a local object reference.
        /// </summary>
        static IntPtr n_GetDiagnosticLevel (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.DiagnosticLevel);
        }

        static Delegate cb_setDiagnosticLevel_Lio_sentry_core_SentryLevel_;
        static Delegate GetSetDiagnosticLevel_Lio_sentry_core_SentryLevel_Handler ()
        {
            if (cb_setDiagnosticLevel_Lio_sentry_core_SentryLevel_ == null)
                cb_setDiagnosticLevel_Lio_sentry_core_SentryLevel_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDiagnosticLevel_Lio_sentry_core_SentryLevel_);
            return cb_setDiagnosticLevel_Lio_sentry_core_SentryLevel_;
        }

        static void n_SetDiagnosticLevel_Lio_sentry_core_SentryLevel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_diagnosticLevel)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the incoming SentryLevel reference without taking it over; the result is
            // nullable because Java may pass a null reference.
            SentryLevel? diagnosticLevel = global::Java.Lang.Object.GetObject<SentryLevel> (native_diagnosticLevel, JniHandleOwnership.DoNotTransfer);
            __this.DiagnosticLevel = diagnosticLevel;
        }

        static Delegate cb_getDsn;
        static Delegate GetGetDsnHandler ()
        {
            if (cb_getDsn == null)
                cb_getDsn = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetDsn);
            return cb_getDsn;
        }

        /// <summary>
        /// Dsn is returned to Java as a newly created Java string, in the same way as the other
        /// string properties.
        /// </summary>
        static IntPtr n_GetDsn (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.Dsn);
        }

        static Delegate cb_setDsn_Ljava_lang_String_;
        static Delegate GetSetDsn_Ljava_lang_String_Handler ()
        {
            if (cb_setDsn_Ljava_lang_String_ == null)
                cb_setDsn_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDsn_Ljava_lang_String_);
            return cb_setDsn_Ljava_lang_String_;
        }

        static void n_SetDsn_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dsn)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Converts the borrowed Java string to a managed string before assignment, so the
            // caller keeps ownership of its reference.
            string? dsn = JNIEnv.GetString (native_dsn, JniHandleOwnership.DoNotTransfer);
            __this.Dsn = dsn;
        }

        static Delegate cb_isEnableNdk;
        static Delegate GetIsEnableNdkHandler ()
        {
            if (cb_isEnableNdk == null)
                cb_isEnableNdk = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsEnableNdk);
            return cb_isEnableNdk;
        }

        /// <summary>
        /// Entry for isEnableNdk, returning the managed bool unchanged.
        /// </summary>
        static bool n_IsEnableNdk (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.EnableNdk;
        }

        static Delegate cb_setEnableNdk_Z;
        static Delegate GetSetEnableNdk_ZHandler ()
        {
            if (cb_setEnableNdk_Z == null)
                cb_setEnableNdk_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetEnableNdk_Z);
            return cb_setEnableNdk_Z;
        }

        /// <summary>
        /// Assigns EnableNdk from a Java call; the bool arrives as a value, so nothing has to be
        /// released.
        /// </summary>
        static void n_SetEnableNdk_Z (IntPtr jnienv, IntPtr native__this, bool enableNdk)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.EnableNdk = enableNdk;
        }

        static Delegate cb_getEnvironment;
        static Delegate GetGetEnvironmentHandler ()
        {
            if (cb_getEnvironment == null)
                cb_getEnvironment = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEnvironment);
            return cb_getEnvironment;
        }

        /// <summary>
        /// Environment getter entry; it creates a new Java string from the managed property value.
        /// </summary>
        static IntPtr n_GetEnvironment (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.Environment);
        }

        static Delegate cb_setEnvironment_Ljava_lang_String_;
        static Delegate GetSetEnvironment_Ljava_lang_String_Handler ()
        {
            if (cb_setEnvironment_Ljava_lang_String_ == null)
                cb_setEnvironment_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetEnvironment_Ljava_lang_String_);
            return cb_setEnvironment_Ljava_lang_String_;
        }

        static void n_SetEnvironment_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_environment)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Borrowed Java string converted to managed form; the property setter then sends it on
            // to Java through _members.
            string? environment = JNIEnv.GetString (native_environment, JniHandleOwnership.DoNotTransfer);
            __this.Environment = environment;
        }

        static Delegate cb_getEventProcessors;
        static Delegate GetGetEventProcessorsHandler ()
        {
            if (cb_getEventProcessors == null)
                cb_getEventProcessors = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetEventProcessors);
            return cb_getEventProcessors;
        }

        /// <summary>
        /// Only a getter is bound for the event processor list. JavaList.ToLocalJniHandle turns the
        /// managed IList into a Java list reference that Java can use after the call returns.
        /// </summary>
        static IntPtr n_GetEventProcessors (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JavaList<global::IO.Sentry.Core.IEventProcessor>.ToLocalJniHandle (__this.EventProcessors);
        }

        static Delegate cb_getInAppExcludes;
        static Delegate GetGetInAppExcludesHandler ()
        {
            if (cb_getInAppExcludes == null)
                cb_getInAppExcludes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppExcludes);
            return cb_getInAppExcludes;
        }

        static IntPtr n_GetInAppExcludes (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Excluded names are returned as a Java list of strings; there is no setter entry, and
            // additions go through addInAppExclude.
            return JavaList<string>.ToLocalJniHandle (__this.InAppExcludes);
        }

        static Delegate cb_getInAppIncludes;
        static Delegate GetGetInAppIncludesHandler ()
        {
            if (cb_getInAppIncludes == null)
                cb_getInAppIncludes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetInAppIncludes);
            return cb_getInAppIncludes;
        }

        static IntPtr n_GetInAppIncludes (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Included names go back to Java the same way as the exclusions, through
            // JavaList<string>.
            return JavaList<string>.ToLocalJniHandle (__this.InAppIncludes);
        }

        static Delegate cb_getIntegrations;
        static Delegate GetGetIntegrationsHandler ()
        {
            if (cb_getIntegrations == null)
                cb_getIntegrations = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIntegrations);
            return cb_getIntegrations;
        }

        static IntPtr n_GetIntegrations (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Returns the integration list to Java as a list reference typed by the IIntegration
            // interface binding.
            return JavaList<global::IO.Sentry.Core.IIntegration>.ToLocalJniHandle (__this.Integrations);
        }

        static Delegate cb_getLogger;
        static Delegate GetGetLoggerHandler ()
        {
            if (cb_getLogger == null)
                cb_getLogger = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetLogger);
            return cb_getLogger;
        }

        /// <summary>
        /// Logger getter entry; the ILogger object is handed back to Java as a fresh local
        /// reference.
        /// </summary>
        static IntPtr n_GetLogger (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Logger);
        }

        static Delegate cb_setLogger_Lio_sentry_core_ILogger_;
        static Delegate GetSetLogger_Lio_sentry_core_ILogger_Handler ()
        {
            if (cb_setLogger_Lio_sentry_core_ILogger_ == null)
                cb_setLogger_Lio_sentry_core_ILogger_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetLogger_Lio_sentry_core_ILogger_);
            return cb_setLogger_Lio_sentry_core_ILogger_;
        }

        static void n_SetLogger_Lio_sentry_core_ILogger_ (IntPtr jnienv, IntPtr native__this, IntPtr native_logger)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Resolves the Java logger as the managed ILogger interface; the reference stays owned
            // by the Java caller.
            ILogger? logger = global::Java.Lang.Object.GetObject<ILogger> (native_logger, JniHandleOwnership.DoNotTransfer);
            __this.Logger = logger;
        }

        static Delegate cb_getMaxBreadcrumbs;
        static Delegate GetGetMaxBreadcrumbsHandler ()
        {
            if (cb_getMaxBreadcrumbs == null)
                cb_getMaxBreadcrumbs = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetMaxBreadcrumbs);
            return cb_getMaxBreadcrumbs;
        }

        /// <summary>
        /// Returns the managed MaxBreadcrumbs int directly as the JNI result.
        /// </summary>
        static int n_GetMaxBreadcrumbs (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.MaxBreadcrumbs;
        }

        static Delegate cb_setMaxBreadcrumbs_I;
        static Delegate GetSetMaxBreadcrumbs_IHandler ()
        {
            if (cb_setMaxBreadcrumbs_I == null)
                cb_setMaxBreadcrumbs_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetMaxBreadcrumbs_I);
            return cb_setMaxBreadcrumbs_I;
        }

        static void n_SetMaxBreadcrumbs_I (IntPtr jnienv, IntPtr native__this, int maxBreadcrumbs)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Assigns the int that Java passed; any check on the value is left to the Java setter
            // that the property calls.
            __this.MaxBreadcrumbs = maxBreadcrumbs;
        }

        static Delegate cb_getOutboxPath;
        static Delegate GetGetOutboxPathHandler ()
        {
            if (cb_getOutboxPath == null)
                cb_getOutboxPath = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetOutboxPath);
            return cb_getOutboxPath;
        }

        /// <summary>
        /// OutboxPath has only a getter entry, matching the read-only managed property below.
        /// </summary>
        static IntPtr n_GetOutboxPath (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.OutboxPath);
        }

        static Delegate cb_getProxy;
        static Delegate GetGetProxyHandler ()
        {
            if (cb_getProxy == null)
                cb_getProxy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetProxy);
            return cb_getProxy;
        }

        /// <summary>
        /// Proxy is a java.net.Proxy object, returned to Java as a local reference.
        /// </summary>
        static IntPtr n_GetProxy (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.Proxy);
        }

        static Delegate cb_setProxy_Ljava_net_Proxy_;
        static Delegate GetSetProxy_Ljava_net_Proxy_Handler ()
        {
            if (cb_setProxy_Ljava_net_Proxy_ == null)
                cb_setProxy_Ljava_net_Proxy_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetProxy_Ljava_net_Proxy_);
            return cb_setProxy_Ljava_net_Proxy_;
        }

        static void n_SetProxy_Ljava_net_Proxy_ (IntPtr jnienv, IntPtr native__this, IntPtr native_proxy)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the incoming reference as the Java.Net.Proxy binding without taking ownership;
            // the value may be null.
            global::Java.Net.Proxy? proxy = global::Java.Lang.Object.GetObject<Java.Net.Proxy> (native_proxy, JniHandleOwnership.DoNotTransfer);
            __this.Proxy = proxy;
        }

        static Delegate cb_getRelease;
        static Delegate GetGetReleaseHandler ()
        {
            if (cb_getRelease == null)
                cb_getRelease = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetRelease);
            return cb_getRelease;
        }

        static IntPtr n_GetRelease (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Release getter entry; it builds a new Java string from the managed value.
            return JNIEnv.NewString (__this.Release);
        }

        static Delegate cb_setRelease_Ljava_lang_String_;
        static Delegate GetSetRelease_Ljava_lang_String_Handler ()
        {
            if (cb_setRelease_Ljava_lang_String_ == null)
                cb_setRelease_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetRelease_Ljava_lang_String_);
            return cb_setRelease_Ljava_lang_String_;
        }

        static void n_SetRelease_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_release)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Converts the borrowed Java string and stores it through the virtual Release
            // property.
            string? release = JNIEnv.GetString (native_release, JniHandleOwnership.DoNotTransfer);
            __this.Release = release;
        }

        static Delegate cb_getSampleRate;
        static Delegate GetGetSampleRateHandler ()
        {
            if (cb_getSampleRate == null)
                cb_getSampleRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSampleRate);
            return cb_getSampleRate;
        }

        static IntPtr n_GetSampleRate (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // SampleRate is a boxed java.lang.Double object, not a primitive double, so it crosses
            // as an object reference.
            return JNIEnv.ToLocalJniHandle (__this.SampleRate);
        }

        static Delegate cb_setSampleRate_Ljava_lang_Double_;
        static Delegate GetSetSampleRate_Ljava_lang_Double_Handler ()
        {
            if (cb_setSampleRate_Ljava_lang_Double_ == null)
                cb_setSampleRate_Ljava_lang_Double_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSampleRate_Ljava_lang_Double_);
            return cb_setSampleRate_Ljava_lang_Double_;
        }

        static void n_SetSampleRate_Ljava_lang_Double_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sampleRate)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Wraps the argument as Java.Lang.Double; keeping the boxed type means a null rate can
            // be passed through.
            global::Java.Lang.Double? sampleRate = global::Java.Lang.Object.GetObject<Java.Lang.Double> (native_sampleRate, JniHandleOwnership.DoNotTransfer);
            __this.SampleRate = sampleRate;
        }

        static Delegate cb_getSentryClientName;
        static Delegate GetGetSentryClientNameHandler ()
        {
            if (cb_getSentryClientName == null)
                cb_getSentryClientName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSentryClientName);
            return cb_getSentryClientName;
        }

        static IntPtr n_GetSentryClientName (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Returns SentryClientName to Java as a newly created string.
            return JNIEnv.NewString (__this.SentryClientName);
        }

        static Delegate cb_setSentryClientName_Ljava_lang_String_;
        static Delegate GetSetSentryClientName_Ljava_lang_String_Handler ()
        {
            if (cb_setSentryClientName_Ljava_lang_String_ == null)
                cb_setSentryClientName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSentryClientName_Ljava_lang_String_);
            return cb_setSentryClientName_Ljava_lang_String_;
        }

        static void n_SetSentryClientName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_sentryClientName)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? sentryClientName = JNIEnv.GetString (native_sentryClientName, JniHandleOwnership.DoNotTransfer);
            __this.SentryClientName = sentryClientName;
        }

        static Delegate cb_getSerializer;
        static Delegate GetGetSerializerHandler ()
        {
            if (cb_getSerializer == null)
                cb_getSerializer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSerializer);
            return cb_getSerializer;
        }

        static IntPtr n_GetSerializer (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Serializer getter entry; it hands back the ISerializer object as a local reference.
            return JNIEnv.ToLocalJniHandle (__this.Serializer);
        }

        static Delegate cb_setSerializer_Lio_sentry_core_ISerializer_;
        static Delegate GetSetSerializer_Lio_sentry_core_ISerializer_Handler ()
        {
            if (cb_setSerializer_Lio_sentry_core_ISerializer_ == null)
                cb_setSerializer_Lio_sentry_core_ISerializer_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSerializer_Lio_sentry_core_ISerializer_);
            return cb_setSerializer_Lio_sentry_core_ISerializer_;
        }

        static void n_SetSerializer_Lio_sentry_core_ISerializer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serializer)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Resolves the Java serializer as the managed ISerializer interface before assigning
            // it.
            ISerializer? serializer = global::Java.Lang.Object.GetObject<ISerializer> (native_serializer, JniHandleOwnership.DoNotTransfer);
            __this.Serializer = serializer;
        }

        static Delegate cb_getShutdownTimeout;
        static Delegate GetGetShutdownTimeoutHandler ()
        {
            if (cb_getShutdownTimeout == null)
                cb_getShutdownTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_GetShutdownTimeout);
            return cb_getShutdownTimeout;
        }

        static long n_GetShutdownTimeout (IntPtr jnienv, IntPtr native__this)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The timeout is a Java long (signature J), returned unchanged as a 64-bit value.
            return __this.ShutdownTimeout;
        }

        static Delegate cb_setShutdownTimeout_J;
        static Delegate GetSetShutdownTimeout_JHandler ()
        {
            if (cb_setShutdownTimeout_J == null)
                cb_setShutdownTimeout_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_SetShutdownTimeout_J);
            return cb_setShutdownTimeout_J;
        }

        static void n_SetShutdownTimeout_J (IntPtr jnienv, IntPtr native__this, long shutdownTimeoutMills)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // Assigns the long timeout from Java; this setter's parameter is named
            // shutdownTimeoutMills, unlike the property's plain value.
            __this.ShutdownTimeout = shutdownTimeoutMills;
        }

        static Delegate cb_addEventProcessor_Lio_sentry_core_EventProcessor_;
        static Delegate GetAddEventProcessor_Lio_sentry_core_EventProcessor_Handler ()
        {
            if (cb_addEventProcessor_Lio_sentry_core_EventProcessor_ == null)
                cb_addEventProcessor_Lio_sentry_core_EventProcessor_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddEventProcessor_Lio_sentry_core_EventProcessor_);
            return cb_addEventProcessor_Lio_sentry_core_EventProcessor_;
        }

        /// <summary>
        /// Java-to-managed entry for addEventProcessor; it forwards to the virtual
        /// AddEventProcessor, so a subclass override is what runs.
        /// </summary>
        static void n_AddEventProcessor_Lio_sentry_core_EventProcessor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventProcessor)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            IEventProcessor? eventProcessor = global::Java.Lang.Object.GetObject<IEventProcessor> (native_eventProcessor, JniHandleOwnership.DoNotTransfer);
            // Wrapped as IEventProcessor without transfer; a null argument is passed through to
            // the managed method as null.
            __this.AddEventProcessor (eventProcessor);
        }

        static Delegate cb_addInAppExclude_Ljava_lang_String_;
        static Delegate GetAddInAppExclude_Ljava_lang_String_Handler ()
        {
            if (cb_addInAppExclude_Ljava_lang_String_ == null)
                cb_addInAppExclude_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddInAppExclude_Ljava_lang_String_);
            return cb_addInAppExclude_Ljava_lang_String_;
        }

        static void n_AddInAppExclude_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_exclude)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? exclude = JNIEnv.GetString (native_exclude, JniHandleOwnership.DoNotTransfer);
            // Forwards one exclusion string to AddInAppExclude after copying it from the borrowed
            // Java string.
            __this.AddInAppExclude (exclude);
        }

        static Delegate cb_addInAppInclude_Ljava_lang_String_;
        static Delegate GetAddInAppInclude_Ljava_lang_String_Handler ()
        {
            if (cb_addInAppInclude_Ljava_lang_String_ == null)
                cb_addInAppInclude_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddInAppInclude_Ljava_lang_String_);
            return cb_addInAppInclude_Ljava_lang_String_;
        }

        static void n_AddInAppInclude_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_include)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? include = JNIEnv.GetString (native_include, JniHandleOwnership.DoNotTransfer);
            // Same forwarding as the exclusion entry, but for addInAppInclude.
            __this.AddInAppInclude (include);
        }

        static Delegate cb_addIntegration_Lio_sentry_core_Integration_;
        static Delegate GetAddIntegration_Lio_sentry_core_Integration_Handler ()
        {
            if (cb_addIntegration_Lio_sentry_core_Integration_ == null)
                cb_addIntegration_Lio_sentry_core_Integration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddIntegration_Lio_sentry_core_Integration_);
            return cb_addIntegration_Lio_sentry_core_Integration_;
        }

        static void n_AddIntegration_Lio_sentry_core_Integration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_integration)
        {
            SentryOptions __this = global::Java.Lang.Object.GetObject<SentryOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            IIntegration? integration = global::Java.Lang.Object.GetObject<IIntegration> (native_integration, JniHandleOwnership.DoNotTransfer);
            // Wraps the Java integration as IIntegration and forwards it to the virtual
            // AddIntegration.
            __this.AddIntegration (integration);
        }

        /// <summary>
        /// Gets or sets the Java breadcrumb callback. The getter calls getBeforeBreadcrumb through
        /// _members and wraps the result, and the setter passes the callback's handle to
        /// setBeforeBreadcrumb.
        /// </summary>
        public virtual unsafe global::IO.Sentry.Core.SentryOptions.IBeforeBreadcrumbCallback? BeforeBreadcrumb {
            [global::Android.Runtime.Register ("getBeforeBreadcrumb", "()Lio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;", "GetGetBeforeBreadcrumbHandler")]
            get {
                // Key for the method lookup: the Java method name, a dot, then its JNI signature,
                // here no arguments and a BeforeBreadcrumbCallback return type.
                const string __id = "getBeforeBreadcrumb.()Lio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;";
                // Virtual invocation, so an override in a Java subclass of SentryOptions is
                // honoured; the result is a local reference that the next line hands over.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // TransferLocalRef lets the returned wrapper take over and release the local
                // reference instead of leaking one per read.
                return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryOptions.IBeforeBreadcrumbCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setBeforeBreadcrumb", "(Lio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;)V", "GetSetBeforeBreadcrumb_Lio_sentry_core_SentryOptions_BeforeBreadcrumbCallback_Handler")]
            set {
                // Signature with one BeforeBreadcrumbCallback argument and a void return.
                const string __id = "setBeforeBreadcrumb.(Lio/sentry/core/SentryOptions$BeforeBreadcrumbCallback;)V";
                try {
                    // A one-slot argument array on the stack; it is valid only until this accessor
                    // returns, which is long enough for the synchronous call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    // A null callback becomes a zero handle, so Java receives a null reference;
                    // otherwise the value is cast to Java.Lang.Object to read its handle, which
                    // assumes every implementation derives from that class.
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Keeps the managed wrapper reachable until the Java call has returned;
                    // otherwise the GC could finalize it mid-call and release the handle that was
                    // just passed.
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Java send callback; it marshals like BeforeBreadcrumb, but with the
        /// BeforeSendCallback type in both signatures.
        /// </summary>
        public virtual unsafe global::IO.Sentry.Core.SentryOptions.IBeforeSendCallback? BeforeSend {
            [global::Android.Runtime.Register ("getBeforeSend", "()Lio/sentry/core/SentryOptions$BeforeSendCallback;", "GetGetBeforeSendHandler")]
            get {
                const string __id = "getBeforeSend.()Lio/sentry/core/SentryOptions$BeforeSendCallback;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryOptions.IBeforeSendCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setBeforeSend", "(Lio/sentry/core/SentryOptions$BeforeSendCallback;)V", "GetSetBeforeSend_Lio_sentry_core_SentryOptions_BeforeSendCallback_Handler")]
            set {
                const string __id = "setBeforeSend.(Lio/sentry/core/SentryOptions$BeforeSendCallback;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// String property for the cache directory: the getter converts the returned Java string,
        /// and the setter creates a temporary Java string for the call.
        /// </summary>
        public virtual unsafe string? CacheDirPath {
            [global::Android.Runtime.Register ("getCacheDirPath", "()Ljava/lang/String;", "GetGetCacheDirPathHandler")]
            get {
                const string __id = "getCacheDirPath.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // GetString copies the text into a managed string and, with TransferLocalRef, also
                // releases the local reference.
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setCacheDirPath", "(Ljava/lang/String;)V", "GetSetCacheDirPath_Ljava_lang_String_Handler")]
            set {
                const string __id = "setCacheDirPath.(Ljava/lang/String;)V";
                // A new local reference is created for the argument, and it must be released
                // whatever the call does.
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    // Deleting the temporary reference in finally stops repeated sets from filling
                    // the JNI local reference table, and it also runs when the Java call throws.
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Int property mapped to getCacheDirSize and setCacheDirSize; primitive calls need no
        /// wrappers or reference cleanup.
        /// </summary>
        public virtual unsafe int CacheDirSize {
            [global::Android.Runtime.Register ("getCacheDirSize", "()I", "GetGetCacheDirSizeHandler")]
            get {
                const string __id = "getCacheDirSize.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [global::Android.Runtime.Register ("setCacheDirSize", "(I)V", "GetSetCacheDirSize_IHandler")]
            set {
                const string __id = "setCacheDirSize.(I)V";
                // No try/finally here: a primitive argument holds no reference that needs
                // releasing. Setting 100, for example, places 100 in the single slot and calls
                // setCacheDirSize(I)V.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Bool property bound to the Java isDebug getter and setDebug setter.
        /// </summary>
        public virtual unsafe bool Debug {
            [global::Android.Runtime.Register ("isDebug", "()Z", "GetIsDebugHandler")]
            get {
                const string __id = "isDebug.()Z";
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [global::Android.Runtime.Register ("setDebug", "(Z)V", "GetSetDebug_ZHandler")]
            set {
                const string __id = "setDebug.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Gets or sets the SentryLevel object; because a level crosses as an object reference, the
        /// setter guards it with GC.KeepAlive like the other object setters.
        /// </summary>
        public virtual unsafe global::IO.Sentry.Core.SentryLevel? DiagnosticLevel {
            [global::Android.Runtime.Register ("getDiagnosticLevel", "()Lio/sentry/core/SentryLevel;", "GetGetDiagnosticLevelHandler")]
            get {
                const string __id = "getDiagnosticLevel.()Lio/sentry/core/SentryLevel;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.SentryLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setDiagnosticLevel", "(Lio/sentry/core/SentryLevel;)V", "GetSetDiagnosticLevel_Lio_sentry_core_SentryLevel_Handler")]
            set {
                const string __id = "setDiagnosticLevel.(Lio/sentry/core/SentryLevel;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Dsn is marshalled as a Java string in both directions; the setter releases its temporary
        /// string in finally.
        /// </summary>
        public virtual unsafe string? Dsn {
            [global::Android.Runtime.Register ("getDsn", "()Ljava/lang/String;", "GetGetDsnHandler")]
            get {
                const string __id = "getDsn.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setDsn", "(Ljava/lang/String;)V", "GetSetDsn_Ljava_lang_String_Handler")]
            set {
                const string __id = "setDsn.(Ljava/lang/String;)V";
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Bool property bound to isEnableNdk and setEnableNdk, passed by value with no cleanup.
        /// </summary>
        public virtual unsafe bool EnableNdk {
            [global::Android.Runtime.Register ("isEnableNdk", "()Z", "GetIsEnableNdkHandler")]
            get {
                const string __id = "isEnableNdk.()Z";
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            }
            [global::Android.Runtime.Register ("setEnableNdk", "(Z)V", "GetSetEnableNdk_ZHandler")]
            set {
                const string __id = "setEnableNdk.(Z)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// String property bound to getEnvironment and setEnvironment, marshalled the same way as
        /// Dsn.
        /// </summary>
        public virtual unsafe string? Environment {
            [global::Android.Runtime.Register ("getEnvironment", "()Ljava/lang/String;", "GetGetEnvironmentHandler")]
            get {
                const string __id = "getEnvironment.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setEnvironment", "(Ljava/lang/String;)V", "GetSetEnvironment_Ljava_lang_String_Handler")]
            set {
                const string __id = "setEnvironment.(Ljava/lang/String;)V";
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Read-only list of event processors obtained from getEventProcessors; entries are added
        /// through AddEventProcessor.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<global::IO.Sentry.Core.IEventProcessor> EventProcessors {
            [global::Android.Runtime.Register ("getEventProcessors", "()Ljava/util/List;", "GetGetEventProcessorsHandler")]
            get {
                const string __id = "getEventProcessors.()Ljava/util/List;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // FromJniHandle builds the managed IList from the returned java.util.List and
                // takes over its local reference.
                return global::Android.Runtime.JavaList<global::IO.Sentry.Core.IEventProcessor>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Read-only list of exclusion strings from getInAppExcludes; new entries go through
        /// AddInAppExclude.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<string>? InAppExcludes {
            [global::Android.Runtime.Register ("getInAppExcludes", "()Ljava/util/List;", "GetGetInAppExcludesHandler")]
            get {
                const string __id = "getInAppExcludes.()Ljava/util/List;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Read-only list of inclusion strings from getInAppIncludes, filled through
        /// AddInAppInclude.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<string>? InAppIncludes {
            [global::Android.Runtime.Register ("getInAppIncludes", "()Ljava/util/List;", "GetGetInAppIncludesHandler")]
            get {
                const string __id = "getInAppIncludes.()Ljava/util/List;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Android.Runtime.JavaList<string>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Read-only list of integrations from getIntegrations, extended through AddIntegration.
        /// </summary>
        public virtual unsafe global::System.Collections.Generic.IList<global::IO.Sentry.Core.IIntegration> Integrations {
            [global::Android.Runtime.Register ("getIntegrations", "()Ljava/util/List;", "GetGetIntegrationsHandler")]
            get {
                const string __id = "getIntegrations.()Ljava/util/List;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Android.Runtime.JavaList<global::IO.Sentry.Core.IIntegration>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Gets or sets the ILogger object on the Java side; the setter passes a zero handle for
        /// null.
        /// </summary>
        public virtual unsafe global::IO.Sentry.Core.ILogger Logger {
            [global::Android.Runtime.Register ("getLogger", "()Lio/sentry/core/ILogger;", "GetGetLoggerHandler")]
            get {
                const string __id = "getLogger.()Lio/sentry/core/ILogger;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.ILogger> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setLogger", "(Lio/sentry/core/ILogger;)V", "GetSetLogger_Lio_sentry_core_ILogger_Handler")]
            set {
                const string __id = "setLogger.(Lio/sentry/core/ILogger;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Int property bound to getMaxBreadcrumbs and setMaxBreadcrumbs; the value goes to Java
        /// unchanged.
        /// </summary>
        public virtual unsafe int MaxBreadcrumbs {
            [global::Android.Runtime.Register ("getMaxBreadcrumbs", "()I", "GetGetMaxBreadcrumbsHandler")]
            get {
                const string __id = "getMaxBreadcrumbs.()I";
                return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
            }
            [global::Android.Runtime.Register ("setMaxBreadcrumbs", "(I)V", "GetSetMaxBreadcrumbs_IHandler")]
            set {
                const string __id = "setMaxBreadcrumbs.(I)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Read-only string from getOutboxPath; no setter is bound, so the path cannot be changed
        /// through this class.
        /// </summary>
        public virtual unsafe string? OutboxPath {
            [global::Android.Runtime.Register ("getOutboxPath", "()Ljava/lang/String;", "GetGetOutboxPathHandler")]
            get {
                const string __id = "getOutboxPath.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Gets or sets the java.net.Proxy object, marshalled as an object reference with
        /// GC.KeepAlive on set.
        /// </summary>
        public virtual unsafe global::Java.Net.Proxy? Proxy {
            [global::Android.Runtime.Register ("getProxy", "()Ljava/net/Proxy;", "GetGetProxyHandler")]
            get {
                const string __id = "getProxy.()Ljava/net/Proxy;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<Java.Net.Proxy> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setProxy", "(Ljava/net/Proxy;)V", "GetSetProxy_Ljava_net_Proxy_Handler")]
            set {
                const string __id = "setProxy.(Ljava/net/Proxy;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// String property bound to getRelease and setRelease, with the temporary Java string
        /// released after each set.
        /// </summary>
        public virtual unsafe string? Release {
            [global::Android.Runtime.Register ("getRelease", "()Ljava/lang/String;", "GetGetReleaseHandler")]
            get {
                const string __id = "getRelease.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setRelease", "(Ljava/lang/String;)V", "GetSetRelease_Ljava_lang_String_Handler")]
            set {
                const string __id = "setRelease.(Ljava/lang/String;)V";
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Boxed Java Double rather than a .NET double, so the getter returns the wrapper object
        /// and the setter accepts null as a zero handle.
        /// </summary>
        public virtual unsafe global::Java.Lang.Double SampleRate {
            [global::Android.Runtime.Register ("getSampleRate", "()Ljava/lang/Double;", "GetGetSampleRateHandler")]
            get {
                const string __id = "getSampleRate.()Ljava/lang/Double;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<Java.Lang.Double> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setSampleRate", "(Ljava/lang/Double;)V", "GetSetSampleRate_Ljava_lang_Double_Handler")]
            set {
                const string __id = "setSampleRate.(Ljava/lang/Double;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// String property bound to getSentryClientName and setSentryClientName, marshalled like
        /// the other string properties.
        /// </summary>
        public virtual unsafe string? SentryClientName {
            [global::Android.Runtime.Register ("getSentryClientName", "()Ljava/lang/String;", "GetGetSentryClientNameHandler")]
            get {
                const string __id = "getSentryClientName.()Ljava/lang/String;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setSentryClientName", "(Ljava/lang/String;)V", "GetSetSentryClientName_Ljava_lang_String_Handler")]
            set {
                const string __id = "setSentryClientName.(Ljava/lang/String;)V";
                IntPtr native_value = JNIEnv.NewString (value);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_value);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ISerializer object; the getter wraps the returned reference as the
        /// interface binding.
        /// </summary>
        public virtual unsafe global::IO.Sentry.Core.ISerializer? Serializer {
            [global::Android.Runtime.Register ("getSerializer", "()Lio/sentry/core/ISerializer;", "GetGetSerializerHandler")]
            get {
                const string __id = "getSerializer.()Lio/sentry/core/ISerializer;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.ISerializer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [global::Android.Runtime.Register ("setSerializer", "(Lio/sentry/core/ISerializer;)V", "GetSetSerializer_Lio_sentry_core_ISerializer_Handler")]
            set {
                const string __id = "setSerializer.(Lio/sentry/core/ISerializer;)V";
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Long property bound to getShutdownTimeout and setShutdownTimeout, with JNI signature
        /// letter J for a 64-bit integer.
        /// </summary>
        public virtual unsafe long ShutdownTimeout {
            [global::Android.Runtime.Register ("getShutdownTimeout", "()J", "GetGetShutdownTimeoutHandler")]
            get {
                const string __id = "getShutdownTimeout.()J";
                // Int64 invocation so the full 64-bit value comes back without truncation.
                return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
            }
            [global::Android.Runtime.Register ("setShutdownTimeout", "(J)V", "GetSetShutdownTimeout_JHandler")]
            set {
                const string __id = "setShutdownTimeout.(J)V";
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (value);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            }
        }

        /// <summary>
        /// Passes one event processor to the Java addEventProcessor; the EventProcessors getter
        /// then reflects whatever the Java list holds.
        /// </summary>
        [global::Android.Runtime.Register ("addEventProcessor", "(Lio/sentry/core/EventProcessor;)V", "GetAddEventProcessor_Lio_sentry_core_EventProcessor_Handler")]
        public virtual unsafe void AddEventProcessor (global::IO.Sentry.Core.IEventProcessor? eventProcessor)
        {
            const string __id = "addEventProcessor.(Lio/sentry/core/EventProcessor;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null processor is sent as a zero handle; a non-null one is cast to
                // Java.Lang.Object to read its JNI handle.
                __args [0] = new JniArgumentValue ((eventProcessor == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventProcessor).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Keeps the processor wrapper alive until the call returns so its handle is not
                // released during the call.
                GC.KeepAlive (eventProcessor);
            }
        }

        /// <summary>
        /// Adds one exclusion string on the Java side; the string is converted into a temporary
        /// Java string for the call.
        /// </summary>
        [global::Android.Runtime.Register ("addInAppExclude", "(Ljava/lang/String;)V", "GetAddInAppExclude_Ljava_lang_String_Handler")]
        public virtual unsafe void AddInAppExclude (string? exclude)
        {
            const string __id = "addInAppExclude.(Ljava/lang/String;)V";
            // A new local reference for the argument, paired with the DeleteLocalRef in finally
            // below.
            IntPtr native_exclude = JNIEnv.NewString (exclude);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_exclude);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Releases the temporary string even if addInAppExclude throws.
                JNIEnv.DeleteLocalRef (native_exclude);
            }
        }

        /// <summary>
        /// Adds one inclusion string, using the same create-call-delete sequence as
        /// AddInAppExclude.
        /// </summary>
        [global::Android.Runtime.Register ("addInAppInclude", "(Ljava/lang/String;)V", "GetAddInAppInclude_Ljava_lang_String_Handler")]
        public virtual unsafe void AddInAppInclude (string? include)
        {
            const string __id = "addInAppInclude.(Ljava/lang/String;)V";
            IntPtr native_include = JNIEnv.NewString (include);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_include);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_include);
            }
        }

        /// <summary>
        /// Passes one integration to the Java addIntegration, using the null-to-zero and KeepAlive
        /// handling of the object setters.
        /// </summary>
        [global::Android.Runtime.Register ("addIntegration", "(Lio/sentry/core/Integration;)V", "GetAddIntegration_Lio_sentry_core_Integration_Handler")]
        public virtual unsafe void AddIntegration (global::IO.Sentry.Core.IIntegration? integration)
        {
            const string __id = "addIntegration.(Lio/sentry/core/Integration;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((integration == null) ? IntPtr.Zero : ((global::Java.Lang.Object) integration).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (integration);
            }
        }

        /// <summary>
        /// Shared member table for the whole class: it pairs the Java class name with the managed
        /// type and caches the method lookups that the __id keys refer to. It is static, so every
        /// instance uses one table.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/SentryOptions", typeof (SentryOptions));

        /// <summary>
        /// Wraps a Java object that implements BeforeBreadcrumbCallback so .NET code can call it
        /// through the managed interface. The runtime creates it when a Java callback has no
        /// managed implementation, as named in the interface's Register attribute.
        /// </summary>
        [global::Android.Runtime.Register ("io/sentry/core/SentryOptions$BeforeBreadcrumbCallback", DoNotGenerateAcw=true)]
        internal class IBeforeBreadcrumbCallbackInvoker : global::Java.Lang.Object, IBeforeBreadcrumbCallback {
            /// <summary>
            /// Member table keyed by the interface's Java name; it supplies the interface class
            /// used in Validate.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/SentryOptions$BeforeBreadcrumbCallback", typeof (IBeforeBreadcrumbCallbackInvoker));

            /// <summary>
            /// Handle of the interface class itself, as opposed to class_ref, which is the concrete
            /// class of the wrapped object.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Global reference to the wrapped object's concrete class. It is set in the
            /// constructor, used for method lookup, and deleted in Dispose.
            /// </summary>
            IntPtr class_ref;

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass {
                // Reports the concrete class rather than the interface, because the invoker
                // dispatches against the object's real class.
                get { return class_ref; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Typed lookup that returns an existing managed peer or a wrapper for the handle;
            /// transfer decides who releases it.
            /// </summary>
            public static IBeforeBreadcrumbCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IBeforeBreadcrumbCallback> (handle, transfer);
            }

            /// <summary>
            /// Rejects a handle whose object does not implement the Java interface, and names the
            /// actual class in the exception text.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                // IsInstanceOf compares against the interface class, so any implementing class
                // passes, whatever its concrete type.
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'io.sentry.core.SentryOptions.BeforeBreadcrumbCallback'.");
                return handle;
            }

            /// <summary>
            /// Releases the class reference before the base releases the object handle; the two are
            /// separate references.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                // Zeroing the field makes a second Dispose skip DeleteGlobalRef, which prevents
                // deleting the same global reference twice.
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Validate runs inside the base constructor argument, so a mismatched handle throws
            /// before the wrapper adopts it.
            /// </summary>
            public IBeforeBreadcrumbCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference, which is valid only in the current
                // native frame.
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                // Promoted to a global reference so the class stays usable for later Execute calls
                // made from other frames.
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                // Once the global reference exists, the local one is no longer needed and is
                // released at once.
                JNIEnv.DeleteLocalRef (local_ref);
            }

            /// <summary>
            /// Delegate cache for the Java-to-managed execute entry; it is built on first request
            /// by the handler below.
            /// </summary>
            static Delegate cb_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
            /// <summary>
            /// Connector named in the interface method's Register attribute together with this
            /// invoker's type, which is how the runtime finds it when it registers a managed
            /// implementation.
            /// </summary>
            static Delegate GetExecute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_Handler ()
            {
                if (cb_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ == null)
                    cb_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_);
                return cb_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
            }

            /// <summary>
            /// Called from Java when a managed object implements the callback: it wraps the
            /// receiver and both arguments without taking ownership, runs the managed Execute and
            /// returns its result as a new local reference.
            /// </summary>
            static IntPtr n_Execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                IBeforeBreadcrumbCallback __this = global::Java.Lang.Object.GetObject<IBeforeBreadcrumbCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                Breadcrumb? p0 = global::Java.Lang.Object.GetObject<Breadcrumb> (native_p0, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Object? p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
                // The managed Execute result may be any Breadcrumb wrapper; ToLocalJniHandle gives
                // Java a reference that stays valid after this call returns.
                return JNIEnv.ToLocalJniHandle (__this.Execute (p0, p1));
            }

            /// <summary>
            /// Per-instance cache of the execute method ID. Zero means not yet looked up; it is
            /// resolved once against the concrete class.
            /// </summary>
            IntPtr id_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_;
            /// <summary>
            /// Calls the Java execute on the wrapped object and wraps the returned Breadcrumb.
            /// Either argument may be null, which is sent as a null reference.
            /// </summary>
            public unsafe Breadcrumb Execute (Breadcrumb p0, global::Java.Lang.Object p1)
            {
                // The method ID is looked up on class_ref, the concrete class, so it matches the
                // signature that class actually implements.
                if (id_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ == IntPtr.Zero)
                    id_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "execute", "(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)Lio/sentry/core/Breadcrumb;");
                // Two JValue slots on the stack, one for each Java argument.
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                __args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
                // CallObjectMethod dispatches virtually on the wrapped object; its local result
                // reference is handed to the returned wrapper through TransferLocalRef.
                return global::Java.Lang.Object.GetObject<Breadcrumb> (JNIEnv.CallObjectMethod (Handle, id_execute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Invoker for Java objects implementing BeforeSendCallback. It mirrors the breadcrumb
        /// invoker, but takes and returns SentryEvent.
        /// </summary>
        [global::Android.Runtime.Register ("io/sentry/core/SentryOptions$BeforeSendCallback", DoNotGenerateAcw=true)]
        internal class IBeforeSendCallbackInvoker : global::Java.Lang.Object, IBeforeSendCallback {
            /// <summary>
            /// Member table keyed by the send callback interface's Java name, used for the
            /// interface class check.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/SentryOptions$BeforeSendCallback", typeof (IBeforeSendCallbackInvoker));

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Global reference to the wrapped object's concrete class, kept from the constructor
            /// until Dispose.
            /// </summary>
            IntPtr class_ref;

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override nint ThresholdClass {
                get { return class_ref; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            public static IBeforeSendCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<IBeforeSendCallback> (handle, transfer);
            }

            /// <summary>
            /// Type check against the BeforeSendCallback interface class, throwing
            /// InvalidCastException with the real class name.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'io.sentry.core.SentryOptions.BeforeSendCallback'.");
                return handle;
            }

            /// <summary>
            /// Deletes the class reference once and zeroes it, then lets the base release the
            /// object handle.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Checks the handle, then caches the object's class as a global reference, releasing
            /// the temporary local reference.
            /// </summary>
            public IBeforeSendCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate cb_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
            static Delegate GetExecute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_Handler ()
            {
                if (cb_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ == null)
                    cb_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_);
                return cb_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
            }

            /// <summary>
            /// Java-to-managed entry: it wraps the receiver, the SentryEvent and the extra object
            /// without ownership, then returns the managed result as a local reference.
            /// </summary>
            static IntPtr n_Execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                IBeforeSendCallback __this = global::Java.Lang.Object.GetObject<IBeforeSendCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                SentryEvent? p0 = global::Java.Lang.Object.GetObject<SentryEvent> (native_p0, JniHandleOwnership.DoNotTransfer);
                global::Java.Lang.Object? p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Execute (p0, p1));
            }

            /// <summary>
            /// Lazily resolved execute method ID for this instance's concrete class.
            /// </summary>
            IntPtr id_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_;
            /// <summary>
            /// Invokes the Java execute with an event and an extra object; null arguments become
            /// zero handles in the JValue array.
            /// </summary>
            public unsafe SentryEvent Execute (SentryEvent p0, global::Java.Lang.Object p1)
            {
                if (id_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ == IntPtr.Zero)
                    id_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "execute", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/SentryEvent;");
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                __args [1] = new JValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
                // The returned SentryEvent reference is adopted by its wrapper, which releases the
                // local reference.
                return global::Java.Lang.Object.GetObject<SentryEvent> (JNIEnv.CallObjectMethod (Handle, id_execute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Managed view of the Java BeforeBreadcrumbCallback. The Register attribute's third
        /// argument names the invoker that wraps Java implementations, and managed implementations
        /// are reached through the n_ entry on that invoker.
        /// </summary>
        [global::Android.Runtime.Register ("io/sentry/core/SentryOptions$BeforeBreadcrumbCallback", "", "IO.Sentry.Core.SentryOptions/IBeforeBreadcrumbCallbackInvoker")]
        public interface IBeforeBreadcrumbCallback : IJavaObject, IDisposable, IJavaPeerable {
            /// <summary>
            /// Execute receives a Breadcrumb plus a generic Java object and returns a Breadcrumb;
            /// the connector string points at the handler on IBeforeBreadcrumbCallbackInvoker in
            /// the Sentry.Xamarin.Android assembly.
            /// </summary>
            [global::Android.Runtime.Register ("execute", "(Lio/sentry/core/Breadcrumb;Ljava/lang/Object;)Lio/sentry/core/Breadcrumb;", "GetExecute_Lio_sentry_core_Breadcrumb_Ljava_lang_Object_Handler:IO.Sentry.Core.SentryOptions/IBeforeBreadcrumbCallbackInvoker, Sentry.Xamarin.Android")]
            Breadcrumb Execute (Breadcrumb p0, global::Java.Lang.Object p1);
        }

        /// <summary>
        /// Managed view of the Java BeforeSendCallback, paired with IBeforeSendCallbackInvoker for
        /// Java-side implementations.
        /// </summary>
        [global::Android.Runtime.Register ("io/sentry/core/SentryOptions$BeforeSendCallback", "", "IO.Sentry.Core.SentryOptions/IBeforeSendCallbackInvoker")]
        public interface IBeforeSendCallback : IJavaObject, IDisposable, IJavaPeerable {
            /// <summary>
            /// Execute receives a SentryEvent and a generic Java object and returns a SentryEvent,
            /// reached from Java through the handler named in the connector string.
            /// </summary>
            [global::Android.Runtime.Register ("execute", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)Lio/sentry/core/SentryEvent;", "GetExecute_Lio_sentry_core_SentryEvent_Ljava_lang_Object_Handler:IO.Sentry.Core.SentryOptions/IBeforeSendCallbackInvoker, Sentry.Xamarin.Android")]
            SentryEvent Execute (SentryEvent p0, global::Java.Lang.Object p1);
        }
    }
}
