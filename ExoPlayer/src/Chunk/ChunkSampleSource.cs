/*
 * Exposes the Java ChunkSampleSource class and its nested EventListener interface to managed code
 * through JNI, with calls running in both directions. Each managed member looks up and caches a
 * JNI method ID, then invokes the Java method on Handle. Each static n_ method is the way back:
 * Java calls it through the connector named in that member's Register attribute, so that a managed
 * override runs. In the virtual members, the ThresholdType test picks a plain virtual call for the
 * exact wrapper type and a nonvirtual call for managed subclasses, so a subclass that calls its
 * base does not loop back into itself. IEventListenerInvoker wraps Java listeners for managed
 * callers, and IEventListenerImplementor turns Java listener calls into EventHandler invocations
 * that carry the EventArgs classes. Static fields hold the class reference, method IDs and
 * delegates shared by all instances.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Exoplayer.Chunk {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/chunk/ChunkSampleSource", DoNotGenerateAcw=true)]
	public class ChunkSampleSource : Java.Lang.Object, global::Com.Google.Android.Exoplayer.ISampleSource, global::Com.Google.Android.Exoplayer.Upstream.Loader.ICallback {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/field[@name='DEFAULT_MIN_LOADABLE_RETRY_COUNT']"
		[Register ("DEFAULT_MIN_LOADABLE_RETRY_COUNT")]
		public const int DefaultMinLoadableRetryCount = 3;

		/// <summary>
		/// Holds the Java class reference once class_ref has looked it up. It starts as IntPtr.Zero
		/// and FindClass fills it through the ref argument, so every later read reuses the stored
		/// reference instead of searching for the class again.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every cached method ID in this class is resolved against this reference. The nonvirtual
		/// calls made for managed subclasses also name this class, so the Java ChunkSampleSource
		/// body is what runs in that case.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/chunk/ChunkSampleSource", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose implementation the nonvirtual branches invoke. A managed
		/// subclass inherits this value, so its base calls land in the Java ChunkSampleSource code
		/// and not in the Java peer of the subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in each virtual member. Only an object whose runtime type is
		/// exactly ChunkSampleSource takes the plain virtual JNI call. An instance of a managed
		/// subclass fails the equality test and takes the nonvirtual path instead.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ChunkSampleSource); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, for example one returned
		/// from a Java method. transfer says whether the new wrapper takes over the reference in
		/// javaReference or leaves it with the caller.
		/// </summary>
		protected ChunkSampleSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI method ID of the eight-argument Java constructor. It stays zero until the
		/// first direct construction of an exact ChunkSampleSource, and later constructions reuse
		/// it.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_II;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/constructor[@name='ChunkSampleSource' and count(parameter)=8 and parameter[1][@type='com.google.android.exoplayer.chunk.ChunkSource'] and parameter[2][@type='com.google.android.exoplayer.LoadControl'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='android.os.Handler'] and parameter[6][@type='com.google.android.exoplayer.chunk.ChunkSampleSource.EventListener'] and parameter[7][@type='int'] and parameter[8][@type='int']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;II)V", "")]
		public unsafe ChunkSampleSource (global::Com.Google.Android.Exoplayer.Chunk.IChunkSource p0, global::Com.Google.Android.Exoplayer.ILoadControl p1, int p2, bool p3, global::Android.OS.Handler p4, global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener p5, int p6, int p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Chaining to base with IntPtr.Zero creates no Java object. Handle is already non-zero
			// only when the runtime attached this managed object to a Java instance before the
			// constructor body ran. In that case the Java side already exists and no second object
			// may be built.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object must be an instance of the subclass's own
			// Java peer class. So the managed type and the JNI descriptor are passed, and the
			// runtime finds the matching constructor on that class. The cached ID below belongs to
			// ChunkSampleSource and would build the wrong class.
			if (GetType () != typeof (ChunkSampleSource)) {
				// The descriptor reads as ChunkSource, LoadControl, int (I), boolean (Z), Handler,
				// EventListener, int, int, returning void (V). Each JValue must fill its slot in
				// that order. Changing the order of either the parameters or the descriptor
				// selects another constructor or misreads the arguments.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;II)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (p7)),
						JniHandleOwnership.TransferLocalRef);
				// Creation is split in two. The start call yields the instance, SetHandle binds it
				// to this managed object, and the finish call completes construction. Because the
				// handle is bound in between, an overridden method called from the Java
				// constructor can already find its managed peer.
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;II)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (p7));
				// Returning here skips the exact-type path below. Running that path as well would
				// create a second Java object and replace Handle.
				return;
			}

			// Lazy lookup: GetMethodID on class_ref runs only while the static ID is still zero,
			// so later constructions of this overload skip the search by name and descriptor.
			if (id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_II == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_II = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;II)V");
			// TransferLocalRef hands the local reference from the start call to SetHandle.
			// SetHandle keeps a reference of its own and releases the local one, so no local
			// reference is left behind for each construction.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_II, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (p7)),
					JniHandleOwnership.TransferLocalRef);
			// The argument list repeats the start call exactly, in the same order. Keep the two
			// lists in step when changing this overload.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_II, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (p7));
		}

		/// <summary>
		/// Cached ID for the seven-argument constructor, whose descriptor ends with a single
		/// trailing int. JNI resolves constructors by their full descriptor, so this ID cannot be
		/// shared with the eight-argument overload.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/constructor[@name='ChunkSampleSource' and count(parameter)=7 and parameter[1][@type='com.google.android.exoplayer.chunk.ChunkSource'] and parameter[2][@type='com.google.android.exoplayer.LoadControl'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='android.os.Handler'] and parameter[6][@type='com.google.android.exoplayer.chunk.ChunkSampleSource.EventListener'] and parameter[7][@type='int']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;I)V", "")]
		public unsafe ChunkSampleSource (global::Com.Google.Android.Exoplayer.Chunk.IChunkSource p0, global::Com.Google.Android.Exoplayer.ILoadControl p1, int p2, bool p3, global::Android.OS.Handler p4, global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener p5, int p6) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the eight-argument constructor: a peer that is already attached to a
			// Java object returns without creating another one.
			if (Handle != IntPtr.Zero)
				return;

			// Subclass path, with the same shape as the eight-argument version. Here the
			// descriptor ends in I)V and seven JValues follow. If the string and the values
			// disagree, no constructor matches and the creation call fails.
			if (GetType () != typeof (ChunkSampleSource)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;I)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;I)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
				return;
			}

			// Filled on the first exact-type construction that uses this overload. It is a
			// separate static, so it does not affect the IDs of the other overloads.
			if (id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_I == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZLandroid/os/Handler;Lcom/google/android/exoplayer/chunk/ChunkSampleSource$EventListener;I)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_I, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZLandroid_os_Handler_Lcom_google_android_exoplayer_chunk_ChunkSampleSource_EventListener_I, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
		}

		/// <summary>
		/// Cached ID for the four-argument constructor, which takes ChunkSource, LoadControl, int
		/// and boolean. The Handler, the listener and the trailing ints of the longer overloads are
		/// not passed here, so the Java constructor decides their values.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZ;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/constructor[@name='ChunkSampleSource' and count(parameter)=4 and parameter[1][@type='com.google.android.exoplayer.chunk.ChunkSource'] and parameter[2][@type='com.google.android.exoplayer.LoadControl'] and parameter[3][@type='int'] and parameter[4][@type='boolean']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZ)V", "")]
		public unsafe ChunkSampleSource (global::Com.Google.Android.Exoplayer.Chunk.IChunkSource p0, global::Com.Google.Android.Exoplayer.ILoadControl p1, int p2, bool p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when the runtime has already attached a Java object, exactly as the
			// longer overloads do.
			if (Handle != IntPtr.Zero)
				return;

			// A subclass instance needs the descriptor here so the runtime can find the
			// four-argument constructor on the subclass's Java peer. In the descriptor, IZ means
			// an int followed by a boolean.
			if (GetType () != typeof (ChunkSampleSource)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZ)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZ)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
				return;
			}

			if (id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZ == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/chunk/ChunkSource;Lcom/google/android/exoplayer/LoadControl;IZ)V");
			// The exact-type path uses the cached ID on class_ref and transfers the resulting
			// local reference to this wrapper.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_chunk_ChunkSource_Lcom_google_android_exoplayer_LoadControl_IZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
		}

		/// <summary>
		/// Delegate built once and handed to the runtime when Java natives are registered for a
		/// managed subclass. Keeping it in a static field keeps the delegate alive, so the native
		/// entry Java holds for getBufferedPositionUs stays valid.
		/// </summary>
		static Delegate cb_getBufferedPositionUs;
		/// <summary>
		/// Method ID for the virtual call only; it is filled on the first read of
		/// BufferedPositionUs.
		/// </summary>
		static IntPtr id_getBufferedPositionUs;
		/// <summary>
		/// Connector named in the Register attribute of BufferedPositionUs.
		/// JNINativeWrapper.CreateDelegate wraps n_GetBufferedPositionUs so that a managed
		/// exception is handled at the JNI boundary instead of unwinding through Java frames.
		/// </summary>
		static Delegate GetGetBufferedPositionUsHandler ()
		{
			if (cb_getBufferedPositionUs == null)
				cb_getBufferedPositionUs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetBufferedPositionUs);
			return cb_getBufferedPositionUs;
		}

		/// <summary>
		/// Java entry point. It resolves native__this to its managed peer with DoNotTransfer,
		/// because the reference belongs to the Java caller. It then reads the virtual property, so
		/// a subclass override supplies the long returned to Java.
		/// </summary>
		static long n_GetBufferedPositionUs (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BufferedPositionUs;
		}

		/// <summary>
		/// Reads the Java getBufferedPositionUs method, descriptor ()J, so the value arrives as a
		/// Java long with no conversion.
		/// </summary>
		public virtual unsafe long BufferedPositionUs {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='getBufferedPositionUs' and count(parameter)=0]"
			[Register ("getBufferedPositionUs", "()J", "GetGetBufferedPositionUsHandler")]
			get {
				// This ID is cached against class_ref and used only by the virtual call. The
				// nonvirtual branch below looks its own ID up again on every read.
				if (id_getBufferedPositionUs == IntPtr.Zero)
					id_getBufferedPositionUs = JNIEnv.GetMethodID (class_ref, "getBufferedPositionUs", "()J");
				// For a plain ChunkSampleSource, GetType() equals ThresholdType and CallLongMethod
				// dispatches normally. Take a subclass that overrides this property and reads
				// base.BufferedPositionUs. A virtual call would reach the Java peer's override,
				// return through n_GetBufferedPositionUs into the same override, and recurse
				// without end. The nonvirtual call runs the Java ChunkSampleSource body instead.
				if (GetType () == ThresholdType)
					return JNIEnv.CallLongMethod  (Handle, id_getBufferedPositionUs);
				else
					return JNIEnv.CallNonvirtualLongMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBufferedPositionUs", "()J"));
			}
		}

		/// <summary>
		/// Delegate for Java calls to getFormat on a managed subclass; it is built once by the
		/// connector below.
		/// </summary>
		static Delegate cb_getFormat;
		static IntPtr id_getFormat;
		static Delegate GetGetFormatHandler ()
		{
			if (cb_getFormat == null)
				cb_getFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFormat);
			return cb_getFormat;
		}

		/// <summary>
		/// Turns the managed Format back into a JNI local reference with ToLocalJniHandle, so the
		/// Java caller receives a reference it can use. A null Format becomes a null handle.
		/// </summary>
		static IntPtr n_GetFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Format);
		}

		/// <summary>
		/// Wraps the Java getFormat result as a managed Format.
		/// </summary>
		public virtual unsafe global::Com.Google.Android.Exoplayer.Chunk.Format Format {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='getFormat' and count(parameter)=0]"
			[Register ("getFormat", "()Lcom/google/android/exoplayer/chunk/Format;", "GetGetFormatHandler")]
			get {
				if (id_getFormat == IntPtr.Zero)
					id_getFormat = JNIEnv.GetMethodID (class_ref, "getFormat", "()Lcom/google/android/exoplayer/chunk/Format;");
				// TransferLocalRef lets GetObject take over the local reference returned by
				// CallObjectMethod. GetObject either reuses the existing managed peer of that Java
				// object or creates a Format wrapper. A null Java result yields null.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.Format> (JNIEnv.CallObjectMethod  (Handle, id_getFormat), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.Format> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFormat", "()Lcom/google/android/exoplayer/chunk/Format;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for Java calls to getTrackCount; it follows the same build-once pattern as the
		/// other callbacks.
		/// </summary>
		static Delegate cb_getTrackCount;
		static IntPtr id_getTrackCount;
		static Delegate GetGetTrackCountHandler ()
		{
			if (cb_getTrackCount == null)
				cb_getTrackCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTrackCount);
			return cb_getTrackCount;
		}

		/// <summary>
		/// Returns the managed TrackCount to Java as an int. An override in a subclass decides the
		/// value.
		/// </summary>
		static int n_GetTrackCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TrackCount;
		}

		/// <summary>
		/// Descriptor ()I, so the Java int passes through unchanged.
		/// </summary>
		public virtual unsafe int TrackCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='getTrackCount' and count(parameter)=0]"
			[Register ("getTrackCount", "()I", "GetGetTrackCountHandler")]
			get {
				if (id_getTrackCount == IntPtr.Zero)
					id_getTrackCount = JNIEnv.GetMethodID (class_ref, "getTrackCount", "()I");
				// Exact-type test; see BufferedPositionUs for why a subclass needs the nonvirtual
				// call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTrackCount);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTrackCount", "()I"));
			}
		}

		/// <summary>
		/// The _J suffix mirrors the JNI descriptor of the single long parameter. The same suffix
		/// scheme names each field, connector and n_ method below, for example _IJ for an int
		/// followed by a long.
		/// </summary>
		static Delegate cb_continueBuffering_J;
#pragma warning disable 0169
		static Delegate GetContinueBuffering_JHandler ()
		{
			if (cb_continueBuffering_J == null)
				cb_continueBuffering_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, bool>) n_ContinueBuffering_J);
			return cb_continueBuffering_J;
		}

		/// <summary>
		/// p0 arrives as a raw long. The managed bool result is returned to Java as the boolean of
		/// the (J)Z descriptor.
		/// </summary>
		static bool n_ContinueBuffering_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ContinueBuffering (p0);
		}
#pragma warning restore 0169

		static IntPtr id_continueBuffering_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='continueBuffering' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("continueBuffering", "(J)Z", "GetContinueBuffering_JHandler")]
		public virtual unsafe bool ContinueBuffering (long p0)
		{
			// The ID is resolved by name and descriptor. A descriptor that does not match the Java
			// method makes GetMethodID fail on the first call.
			if (id_continueBuffering_J == IntPtr.Zero)
				id_continueBuffering_J = JNIEnv.GetMethodID (class_ref, "continueBuffering", "(J)Z");
			try {

				// Same exact-type test as the getters. p0 is wrapped as a Java long, and the
				// boolean returned by Java is passed back unchanged.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_continueBuffering_J, new JValue (p0));
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "continueBuffering", "(J)Z"), new JValue (p0));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to disable(int) on a managed subclass.
		/// </summary>
		static Delegate cb_disable_I;
#pragma warning disable 0169
		static Delegate GetDisable_IHandler ()
		{
			if (cb_disable_I == null)
				cb_disable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Disable_I);
			return cb_disable_I;
		}

		/// <summary>
		/// This callback returns nothing to Java. An exception thrown by a managed override is
		/// handled by the wrapper built in the connector, not in this method.
		/// </summary>
		static void n_Disable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Disable (p0);
		}
#pragma warning restore 0169

		static IntPtr id_disable_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='disable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("disable", "(I)V", "GetDisable_IHandler")]
		public virtual unsafe void Disable (int p0)
		{
			// Descriptor (I)V: one int and no result.
			if (id_disable_I == IntPtr.Zero)
				id_disable_I = JNIEnv.GetMethodID (class_ref, "disable", "(I)V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_disable_I, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disable", "(I)V"), new JValue (p0));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to enable(int, long).
		/// </summary>
		static Delegate cb_enable_IJ;
#pragma warning disable 0169
		static Delegate GetEnable_IJHandler ()
		{
			if (cb_enable_IJ == null)
				cb_enable_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_Enable_IJ);
			return cb_enable_IJ;
		}

		/// <summary>
		/// Both primitives are forwarded in the order set by (IJ)V: the int first, then the long.
		/// </summary>
		static void n_Enable_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enable (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_enable_IJ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='enable' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("enable", "(IJ)V", "GetEnable_IJHandler")]
		public virtual unsafe void Enable (int p0, long p1)
		{
			if (id_enable_IJ == IntPtr.Zero)
				id_enable_IJ = JNIEnv.GetMethodID (class_ref, "enable", "(IJ)V");
			try {

				// The two JValues must match the descriptor's order, int then long. Swapping them
				// would pass the wrong types to Java.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_enable_IJ, new JValue (p0), new JValue (p1));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enable", "(IJ)V"), new JValue (p0), new JValue (p1));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to getTrackInfo(int).
		/// </summary>
		static Delegate cb_getTrackInfo_I;
#pragma warning disable 0169
		static Delegate GetGetTrackInfo_IHandler ()
		{
			if (cb_getTrackInfo_I == null)
				cb_getTrackInfo_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetTrackInfo_I);
			return cb_getTrackInfo_I;
		}

		/// <summary>
		/// The TrackInfo returned by the managed member is turned into a fresh local reference for
		/// the Java caller.
		/// </summary>
		static IntPtr n_GetTrackInfo_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetTrackInfo (p0));
		}
#pragma warning restore 0169

		static IntPtr id_getTrackInfo_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='getTrackInfo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfo_IHandler")]
		public virtual unsafe global::Com.Google.Android.Exoplayer.TrackInfo GetTrackInfo (int p0)
		{
			if (id_getTrackInfo_I == IntPtr.Zero)
				id_getTrackInfo_I = JNIEnv.GetMethodID (class_ref, "getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;");
			try {

				// GetObject takes ownership of the TrackInfo local reference through
				// TransferLocalRef. A null Java result comes back as null.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.TrackInfo> (JNIEnv.CallObjectMethod  (Handle, id_getTrackInfo_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.TrackInfo> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// OnLoadCanceled, OnLoadCompleted and OnLoadError implement the Loader.ICallback interface
		/// declared on this class. Each has a delegate of this kind so that Java can reach a
		/// managed override.
		/// </summary>
		static Delegate cb_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
#pragma warning disable 0169
		static Delegate GetOnLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Handler ()
		{
			if (cb_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ == null)
				cb_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_);
			return cb_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
		}

		/// <summary>
		/// Wraps the Loadable handle as ILoadable with DoNotTransfer, so the Java caller's
		/// reference is left alone. When the Java object has no managed peer yet, GetObject creates
		/// a wrapper for the interface.
		/// </summary>
		static void n_OnLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLoadCanceled (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='onLoadCanceled' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.Loader.Loadable']]"
		[Register ("onLoadCanceled", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V", "GetOnLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Handler")]
		public virtual unsafe void OnLoadCanceled (global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0)
		{
			if (id_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ == IntPtr.Zero)
				id_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ = JNIEnv.GetMethodID (class_ref, "onLoadCanceled", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V");
			try {

				// The Loadable is passed as an object JValue. A null p0 reaches Java as a null
				// reference.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onLoadCanceled_Lcom_google_android_exoplayer_upstream_Loader_Loadable_, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLoadCanceled", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V"), new JValue (p0));
			} finally {
			}
		}

		static Delegate cb_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
#pragma warning disable 0169
		static Delegate GetOnLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Handler ()
		{
			if (cb_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ == null)
				cb_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_);
			return cb_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
		}

		/// <summary>
		/// Same wrapping as the canceled callback, then dispatch to the virtual OnLoadCompleted, so
		/// a subclass override runs.
		/// </summary>
		static void n_OnLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLoadCompleted (p0);
		}
#pragma warning restore 0169

		static IntPtr id_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='onLoadCompleted' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.Loader.Loadable']]"
		[Register ("onLoadCompleted", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V", "GetOnLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Handler")]
		public virtual unsafe void OnLoadCompleted (global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0)
		{
			if (id_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ == IntPtr.Zero)
				id_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_ = JNIEnv.GetMethodID (class_ref, "onLoadCompleted", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V");
			try {

				// Exact-type test selects a virtual or nonvirtual call of onLoadCompleted on the
				// Java side.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onLoadCompleted_Lcom_google_android_exoplayer_upstream_Loader_Loadable_, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLoadCompleted", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;)V"), new JValue (p0));
			} finally {
			}
		}

		static Delegate cb_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_;
#pragma warning disable 0169
		static Delegate GetOnLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_Handler ()
		{
			if (cb_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_ == null)
				cb_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_);
			return cb_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_;
		}

		/// <summary>
		/// Two object arguments, the Loadable and an IOException, are each wrapped without taking
		/// ownership. The IOException wrapper lets a managed override inspect the Java exception.
		/// </summary>
		static void n_OnLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.IO.IOException p1 = global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnLoadError (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='onLoadError' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.upstream.Loader.Loadable'] and parameter[2][@type='java.io.IOException']]"
		[Register ("onLoadError", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;Ljava/io/IOException;)V", "GetOnLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_Handler")]
		public virtual unsafe void OnLoadError (global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable p0, global::Java.IO.IOException p1)
		{
			if (id_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_ == IntPtr.Zero)
				id_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_ = JNIEnv.GetMethodID (class_ref, "onLoadError", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;Ljava/io/IOException;)V");
			try {

				// Two JValues follow the descriptor's order: first the Loadable, then the
				// IOException.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onLoadError_Lcom_google_android_exoplayer_upstream_Loader_Loadable_Ljava_io_IOException_, new JValue (p0), new JValue (p1));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onLoadError", "(Lcom/google/android/exoplayer/upstream/Loader$Loadable;Ljava/io/IOException;)V"), new JValue (p0), new JValue (p1));
			} finally {
			}
		}

		static Delegate cb_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_;
#pragma warning disable 0169
		static Delegate GetOnSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_Handler ()
		{
			if (cb_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_ == null)
				cb_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_);
			return cb_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_;
		}

		/// <summary>
		/// Wraps the MediaChunk and SampleHolder handles, then calls the protected virtual member.
		/// This is how Java reaches an override in a managed subclass.
		/// </summary>
		static void n_OnSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Chunk.MediaChunk p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.SampleHolder p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnSampleRead (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// OnSampleRead is protected, so only subclasses call it from managed code. Java still
		/// reaches overrides of it through the connector in its Register attribute.
		/// </summary>
		static IntPtr id_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='onSampleRead' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.chunk.MediaChunk'] and parameter[2][@type='com.google.android.exoplayer.SampleHolder']]"
		[Register ("onSampleRead", "(Lcom/google/android/exoplayer/chunk/MediaChunk;Lcom/google/android/exoplayer/SampleHolder;)V", "GetOnSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_Handler")]
		protected virtual unsafe void OnSampleRead (global::Com.Google.Android.Exoplayer.Chunk.MediaChunk p0, global::Com.Google.Android.Exoplayer.SampleHolder p1)
		{
			if (id_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_ == IntPtr.Zero)
				id_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_ = JNIEnv.GetMethodID (class_ref, "onSampleRead", "(Lcom/google/android/exoplayer/chunk/MediaChunk;Lcom/google/android/exoplayer/SampleHolder;)V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_onSampleRead_Lcom_google_android_exoplayer_chunk_MediaChunk_Lcom_google_android_exoplayer_SampleHolder_, new JValue (p0), new JValue (p1));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onSampleRead", "(Lcom/google/android/exoplayer/chunk/MediaChunk;Lcom/google/android/exoplayer/SampleHolder;)V"), new JValue (p0), new JValue (p1));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to prepare().
		/// </summary>
		static Delegate cb_prepare;
		static IntPtr id_prepare;
		static Delegate GetPrepareHandler ()
		{
			if (cb_prepare == null)
				cb_prepare = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Prepare);
			return cb_prepare;
		}

		/// <summary>
		/// Returns the managed Prepare result to Java as a boolean.
		/// </summary>
		static bool n_Prepare (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Prepare ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='prepare' and count(parameter)=0]"
		[Register ("prepare", "()Z", "GetPrepareHandler")]
		public virtual unsafe bool Prepare ()
		{
			if (id_prepare == IntPtr.Zero)
				id_prepare = JNIEnv.GetMethodID (class_ref, "prepare", "()Z");
			// Descriptor ()Z: no arguments and a Java boolean result.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_prepare);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "prepare", "()Z"));
		}

		/// <summary>
		/// The delegate type lists every JNI argument in order: environment, this, int, long, two
		/// object handles and a bool. The last type, int, is the result.
		/// </summary>
		static Delegate cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
#pragma warning disable 0169
		static Delegate GetReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_ZHandler ()
		{
			if (cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z == null)
				cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long, IntPtr, IntPtr, bool, int>) n_ReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z);
			return cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
		}

		/// <summary>
		/// Both holder handles are wrapped as managed peers. An override that fills them therefore
		/// acts on the same Java objects the caller passed.
		/// </summary>
		static int n_ReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z (IntPtr jnienv, IntPtr native__this, int p0, long p1, IntPtr native_p2, IntPtr native_p3, bool p4)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.MediaFormatHolder p2 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.MediaFormatHolder> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.SampleHolder p3 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (native_p3, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.ReadData (p0, p1, p2, p3, p4);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='readData' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='com.google.android.exoplayer.MediaFormatHolder'] and parameter[4][@type='com.google.android.exoplayer.SampleHolder'] and parameter[5][@type='boolean']]"
		[Register ("readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I", "GetReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_ZHandler")]
		public virtual unsafe int ReadData (int p0, long p1, global::Com.Google.Android.Exoplayer.MediaFormatHolder p2, global::Com.Google.Android.Exoplayer.SampleHolder p3, bool p4)
		{
			if (id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z == IntPtr.Zero)
				id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z = JNIEnv.GetMethodID (class_ref, "readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I");
			try {

				// Five JValues match (IJ…Z)I: an int, a long, two objects and a boolean. The int
				// result is returned unchanged.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I"), new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to release().
		/// </summary>
		static Delegate cb_release;
		static IntPtr id_release;
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Forwards to the virtual Release, so a subclass override runs when Java calls release on
		/// the peer.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public virtual unsafe void Release ()
		{
			if (id_release == IntPtr.Zero)
				id_release = JNIEnv.GetMethodID (class_ref, "release", "()V");
			// Exact-type test as elsewhere. This call makes no change to the managed wrapper or
			// its Handle.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_release);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "release", "()V"));
		}

		/// <summary>
		/// Delegate for Java calls to seekToUs(long).
		/// </summary>
		static Delegate cb_seekToUs_J;
#pragma warning disable 0169
		static Delegate GetSeekToUs_JHandler ()
		{
			if (cb_seekToUs_J == null)
				cb_seekToUs_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SeekToUs_J);
			return cb_seekToUs_J;
		}

		/// <summary>
		/// The long argument is forwarded to the managed SeekToUs without any conversion.
		/// </summary>
		static void n_SeekToUs_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SeekToUs (p0);
		}
#pragma warning restore 0169

		static IntPtr id_seekToUs_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='seekToUs' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("seekToUs", "(J)V", "GetSeekToUs_JHandler")]
		public virtual unsafe void SeekToUs (long p0)
		{
			if (id_seekToUs_J == IntPtr.Zero)
				id_seekToUs_J = JNIEnv.GetMethodID (class_ref, "seekToUs", "(J)V");
			try {

				// p0 goes to Java as a long, per (J)V.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_seekToUs_J, new JValue (p0));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "seekToUs", "(J)V"), new JValue (p0));
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for usToMs. Its Register attribute names no connector, so Java has no route
		/// into a managed version of it.
		/// </summary>
		static IntPtr id_usToMs_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/method[@name='usToMs' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("usToMs", "(J)I", "")]
		protected unsafe int UsToMs (long p0)
		{
			// The member is not virtual, so no ThresholdType test follows and the call always uses
			// normal Java virtual dispatch.
			if (id_usToMs_J == IntPtr.Zero)
				id_usToMs_J = JNIEnv.GetMethodID (class_ref, "usToMs", "(J)I");
			try {
				// The int result of the Java method is returned as is. This wrapper performs no
				// arithmetic on p0.
				return JNIEnv.CallIntMethod (Handle, id_usToMs_J, new JValue (p0));
			} finally {
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='ChunkSampleSource']/interface[@name='ChunkSampleSource.EventListener']"
		[Register ("com/google/android/exoplayer/chunk/ChunkSampleSource$EventListener", DoNotGenerateAcw=true)]
		internal class IEventListenerInvoker : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener {

			/// <summary>
			/// Class reference for the EventListener interface, looked up once when this nested
			/// type is first used. Validate tests handles against it.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/chunk/ChunkSampleSource$EventListener");

			/// <summary>
			/// Returns the existing managed peer for handle when there is one. Otherwise the
			/// runtime wraps the handle, and for this interface it does so through this invoker.
			/// </summary>
			public static global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor argument, before the handle is stored. A Java
			/// object that does not implement EventListener therefore throws InvalidCastException
			/// naming its actual Java class, instead of yielding an invoker whose calls would fail
			/// later.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.chunk.ChunkSampleSource.EventListener"));
				return handle;
			}

			/// <summary>
			/// Releases the global class reference made in the constructor, then zeroes it so a
			/// second Dispose does not delete it twice. The base call then releases the object
			/// handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The check happens before any ownership transfer, because Validate(handle) is
			/// evaluated as the argument to the base constructor.
			/// </summary>
			public IEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Gets the object's concrete Java class. The method IDs below are looked up on
				// that class and not on the interface.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// A global reference keeps the class valid for the invoker's whole lifetime. The
				// local reference from GetObjectClass is deleted at once, because it would
				// otherwise live until the current native frame returns.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// An instance field, unlike the outer class's static class_ref, because two invokers
			/// may wrap objects of different Java classes.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns this instance's class reference, so threshold lookups use the wrapped
			/// object's own class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IEventListenerInvoker); }
			}
			/// <summary>
			/// Static delegate shared by every managed class that implements IEventListener. The
			/// interface's Register attributes name this connector together with the
			/// assembly-qualified invoker type, so the runtime finds it here.
			/// </summary>
			static Delegate cb_onConsumptionError_ILjava_io_IOException_;
#pragma warning disable 0169
			static Delegate GetOnConsumptionError_ILjava_io_IOException_Handler ()
			{
				if (cb_onConsumptionError_ILjava_io_IOException_ == null)
					cb_onConsumptionError_ILjava_io_IOException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_OnConsumptionError_ILjava_io_IOException_);
				return cb_onConsumptionError_ILjava_io_IOException_;
			}

			/// <summary>
			/// __this is resolved as IEventListener, which can be any managed implementation,
			/// IEventListenerImplementor included. The call then dispatches through the interface.
			/// </summary>
			static void n_OnConsumptionError_ILjava_io_IOException_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.IO.IOException p1 = global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnConsumptionError (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached per invoker, because the ID belongs to that invoker's own class_ref.
			/// </summary>
			IntPtr id_onConsumptionError_ILjava_io_IOException_;
			public unsafe void OnConsumptionError (int p0, global::Java.IO.IOException p1)
			{
				// The lookup uses the instance class_ref, so the first call on each new invoker
				// pays for one GetMethodID.
				if (id_onConsumptionError_ILjava_io_IOException_ == IntPtr.Zero)
					id_onConsumptionError_ILjava_io_IOException_ = JNIEnv.GetMethodID (class_ref, "onConsumptionError", "(ILjava/io/IOException;)V");
				// The invoker is not meant to be subclassed, so a plain virtual call is used and
				// there is no ThresholdType test.
				JNIEnv.CallVoidMethod  (Handle, id_onConsumptionError_ILjava_io_IOException_, new JValue (p0), new JValue (p1));
			}

			static Delegate cb_onDownstreamDiscarded_IIIJ;
#pragma warning disable 0169
			static Delegate GetOnDownstreamDiscarded_IIIJHandler ()
			{
				if (cb_onDownstreamDiscarded_IIIJ == null)
					cb_onDownstreamDiscarded_IIIJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, long>) n_OnDownstreamDiscarded_IIIJ);
				return cb_onDownstreamDiscarded_IIIJ;
			}

			/// <summary>
			/// Four primitives pass straight through: three ints and a long, per (IIIJ)V.
			/// </summary>
			static void n_OnDownstreamDiscarded_IIIJ (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, long p3)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnDownstreamDiscarded (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			IntPtr id_onDownstreamDiscarded_IIIJ;
			public unsafe void OnDownstreamDiscarded (int p0, int p1, int p2, long p3)
			{
				// Per-instance lazy lookup, the same as onConsumptionError.
				if (id_onDownstreamDiscarded_IIIJ == IntPtr.Zero)
					id_onDownstreamDiscarded_IIIJ = JNIEnv.GetMethodID (class_ref, "onDownstreamDiscarded", "(IIIJ)V");
				JNIEnv.CallVoidMethod  (Handle, id_onDownstreamDiscarded_IIIJ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
			}

			static Delegate cb_onDownstreamFormatChanged_ILjava_lang_String_II;
#pragma warning disable 0169
			static Delegate GetOnDownstreamFormatChanged_ILjava_lang_String_IIHandler ()
			{
				if (cb_onDownstreamFormatChanged_ILjava_lang_String_II == null)
					cb_onDownstreamFormatChanged_ILjava_lang_String_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, int, int>) n_OnDownstreamFormatChanged_ILjava_lang_String_II);
				return cb_onDownstreamFormatChanged_ILjava_lang_String_II;
			}

			static void n_OnDownstreamFormatChanged_ILjava_lang_String_II (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, int p2, int p3)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the Java String into a managed string. DoNotTransfer leaves the caller's
				// reference owned by Java.
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnDownstreamFormatChanged (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			IntPtr id_onDownstreamFormatChanged_ILjava_lang_String_II;
			public unsafe void OnDownstreamFormatChanged (int p0, string p1, int p2, int p3)
			{
				if (id_onDownstreamFormatChanged_ILjava_lang_String_II == IntPtr.Zero)
					id_onDownstreamFormatChanged_ILjava_lang_String_II = JNIEnv.GetMethodID (class_ref, "onDownstreamFormatChanged", "(ILjava/lang/String;II)V");
				// NewString creates a local Java string for the call, and DeleteLocalRef
				// afterwards frees it, so repeated callbacks do not pile up local references.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JNIEnv.CallVoidMethod  (Handle, id_onDownstreamFormatChanged_ILjava_lang_String_II, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3));
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static Delegate cb_onLoadCanceled_IJ;
#pragma warning disable 0169
			static Delegate GetOnLoadCanceled_IJHandler ()
			{
				if (cb_onLoadCanceled_IJ == null)
					cb_onLoadCanceled_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_OnLoadCanceled_IJ);
				return cb_onLoadCanceled_IJ;
			}

			/// <summary>
			/// The int and the long are forwarded in descriptor order (IJ).
			/// </summary>
			static void n_OnLoadCanceled_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnLoadCanceled (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onLoadCanceled_IJ;
			public unsafe void OnLoadCanceled (int p0, long p1)
			{
				if (id_onLoadCanceled_IJ == IntPtr.Zero)
					id_onLoadCanceled_IJ = JNIEnv.GetMethodID (class_ref, "onLoadCanceled", "(IJ)V");
				// The cached ID for onLoadCanceled(IJ) is distinct from the outer class's
				// onLoadCanceled(Loadable), because the names match but the descriptors differ.
				JNIEnv.CallVoidMethod  (Handle, id_onLoadCanceled_IJ, new JValue (p0), new JValue (p1));
			}

			static Delegate cb_onLoadCompleted_IJ;
#pragma warning disable 0169
			static Delegate GetOnLoadCompleted_IJHandler ()
			{
				if (cb_onLoadCompleted_IJ == null)
					cb_onLoadCompleted_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_OnLoadCompleted_IJ);
				return cb_onLoadCompleted_IJ;
			}

			/// <summary>
			/// Same forwarding as the canceled callback, with the completed name and the same (IJ)V
			/// descriptor.
			/// </summary>
			static void n_OnLoadCompleted_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnLoadCompleted (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onLoadCompleted_IJ;
			public unsafe void OnLoadCompleted (int p0, long p1)
			{
				if (id_onLoadCompleted_IJ == IntPtr.Zero)
					id_onLoadCompleted_IJ = JNIEnv.GetMethodID (class_ref, "onLoadCompleted", "(IJ)V");
				JNIEnv.CallVoidMethod  (Handle, id_onLoadCompleted_IJ, new JValue (p0), new JValue (p1));
			}

			static Delegate cb_onLoadStarted_ILjava_lang_String_IZIIJ;
#pragma warning disable 0169
			static Delegate GetOnLoadStarted_ILjava_lang_String_IZIIJHandler ()
			{
				if (cb_onLoadStarted_ILjava_lang_String_IZIIJ == null)
					cb_onLoadStarted_ILjava_lang_String_IZIIJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, int, bool, int, int, long>) n_OnLoadStarted_ILjava_lang_String_IZIIJ);
				return cb_onLoadStarted_ILjava_lang_String_IZIIJ;
			}

			/// <summary>
			/// Seven arguments per (ILjava/lang/String;IZIIJ)V: int, String, int, boolean, int,
			/// int, long. Only the String needs conversion, into a managed copy.
			/// </summary>
			static void n_OnLoadStarted_ILjava_lang_String_IZIIJ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, int p2, bool p3, int p4, int p5, long p6)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnLoadStarted (p0, p1, p2, p3, p4, p5, p6);
			}
#pragma warning restore 0169

			IntPtr id_onLoadStarted_ILjava_lang_String_IZIIJ;
			public unsafe void OnLoadStarted (int p0, string p1, int p2, bool p3, int p4, int p5, long p6)
			{
				if (id_onLoadStarted_ILjava_lang_String_IZIIJ == IntPtr.Zero)
					id_onLoadStarted_ILjava_lang_String_IZIIJ = JNIEnv.GetMethodID (class_ref, "onLoadStarted", "(ILjava/lang/String;IZIIJ)V");
				// The temporary Java string lives only for this call and is deleted right after
				// it.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JNIEnv.CallVoidMethod  (Handle, id_onLoadStarted_ILjava_lang_String_IZIIJ, new JValue (p0), new JValue (native_p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static Delegate cb_onUpstreamDiscarded_IIIJ;
#pragma warning disable 0169
			static Delegate GetOnUpstreamDiscarded_IIIJHandler ()
			{
				if (cb_onUpstreamDiscarded_IIIJ == null)
					cb_onUpstreamDiscarded_IIIJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, long>) n_OnUpstreamDiscarded_IIIJ);
				return cb_onUpstreamDiscarded_IIIJ;
			}

			/// <summary>
			/// Forwards three ints and a long unchanged, mirroring the downstream-discarded
			/// callback.
			/// </summary>
			static void n_OnUpstreamDiscarded_IIIJ (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, long p3)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnUpstreamDiscarded (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			IntPtr id_onUpstreamDiscarded_IIIJ;
			public unsafe void OnUpstreamDiscarded (int p0, int p1, int p2, long p3)
			{
				if (id_onUpstreamDiscarded_IIIJ == IntPtr.Zero)
					id_onUpstreamDiscarded_IIIJ = JNIEnv.GetMethodID (class_ref, "onUpstreamDiscarded", "(IIIJ)V");
				JNIEnv.CallVoidMethod  (Handle, id_onUpstreamDiscarded_IIIJ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
			}

			static Delegate cb_onUpstreamError_ILjava_io_IOException_;
#pragma warning disable 0169
			static Delegate GetOnUpstreamError_ILjava_io_IOException_Handler ()
			{
				if (cb_onUpstreamError_ILjava_io_IOException_ == null)
					cb_onUpstreamError_ILjava_io_IOException_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_OnUpstreamError_ILjava_io_IOException_);
				return cb_onUpstreamError_ILjava_io_IOException_;
			}

			/// <summary>
			/// The IOException handle is wrapped without taking ownership before it is forwarded.
			/// </summary>
			static void n_OnUpstreamError_ILjava_io_IOException_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
			{
				global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.IO.IOException p1 = global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (native_p1, JniHandleOwnership.DoNotTransfer);
				__this.OnUpstreamError (p0, p1);
			}
#pragma warning restore 0169

			IntPtr id_onUpstreamError_ILjava_io_IOException_;
			public unsafe void OnUpstreamError (int p0, global::Java.IO.IOException p1)
			{
				if (id_onUpstreamError_ILjava_io_IOException_ == IntPtr.Zero)
					id_onUpstreamError_ILjava_io_IOException_ = JNIEnv.GetMethodID (class_ref, "onUpstreamError", "(ILjava/io/IOException;)V");
				// Passes the int and the wrapped exception back to Java in descriptor order.
				JNIEnv.CallVoidMethod  (Handle, id_onUpstreamError_ILjava_io_IOException_, new JValue (p0), new JValue (p1));
			}

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']"
		[Register ("com/google/android/exoplayer/chunk/ChunkSampleSource$EventListener", "", "Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker")]
		public interface IEventListener : IJavaObject {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onConsumptionError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.io.IOException']]"
			[Register ("onConsumptionError", "(ILjava/io/IOException;)V", "GetOnConsumptionError_ILjava_io_IOException_Handler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnConsumptionError (int p0, global::Java.IO.IOException p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onDownstreamDiscarded' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='long']]"
			[Register ("onDownstreamDiscarded", "(IIIJ)V", "GetOnDownstreamDiscarded_IIIJHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnDownstreamDiscarded (int p0, int p1, int p2, long p3);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onDownstreamFormatChanged' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[Register ("onDownstreamFormatChanged", "(ILjava/lang/String;II)V", "GetOnDownstreamFormatChanged_ILjava_lang_String_IIHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnDownstreamFormatChanged (int p0, string p1, int p2, int p3);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onLoadCanceled' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
			[Register ("onLoadCanceled", "(IJ)V", "GetOnLoadCanceled_IJHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnLoadCanceled (int p0, long p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onLoadCompleted' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
			[Register ("onLoadCompleted", "(IJ)V", "GetOnLoadCompleted_IJHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnLoadCompleted (int p0, long p1);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onLoadStarted' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='int'] and parameter[4][@type='boolean'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='long']]"
			[Register ("onLoadStarted", "(ILjava/lang/String;IZIIJ)V", "GetOnLoadStarted_ILjava_lang_String_IZIIJHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnLoadStarted (int p0, string p1, int p2, bool p3, int p4, int p5, long p6);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onUpstreamDiscarded' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='long']]"
			[Register ("onUpstreamDiscarded", "(IIIJ)V", "GetOnUpstreamDiscarded_IIIJHandler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnUpstreamDiscarded (int p0, int p1, int p2, long p3);

			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/interface[@name='ChunkSampleSource.EventListener']/method[@name='onUpstreamError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.io.IOException']]"
			[Register ("onUpstreamError", "(ILjava/io/IOException;)V", "GetOnUpstreamError_ILjava_io_IOException_Handler:Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource/IEventListenerInvoker, ExoPlayer")]
			void OnUpstreamError (int p0, global::Java.IO.IOException p1);

		}

		/// <summary>
		/// Immutable carrier for the two OnConsumptionError arguments. IEventListenerImplementor
		/// creates one for each callback that has a handler. Fields are set only in the constructor
		/// and exposed read-only.
		/// </summary>
		public class ConsumptionErrorEventArgs : global::System.EventArgs {
			public ConsumptionErrorEventArgs (int p0, global::Java.IO.IOException p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			global::Java.IO.IOException p1;
			public global::Java.IO.IOException P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Holds the three ints and the long of one OnDownstreamDiscarded callback, in the order
		/// they arrived.
		/// </summary>
		public class DownstreamDiscardedEventArgs : global::System.EventArgs {
			public DownstreamDiscardedEventArgs (int p0, int p1, int p2, long p3)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
				this.p3 = p3;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}

			int p2;
			public int P2 {
				get { return p2; }
			}

			long p3;
			public long P3 {
				get { return p3; }
			}
		}

		/// <summary>
		/// Holds the arguments of one OnDownstreamFormatChanged callback. P1 is the managed string
		/// the implementor received.
		/// </summary>
		public class DownstreamFormatChangedEventArgs : global::System.EventArgs {
			public DownstreamFormatChangedEventArgs (int p0, string p1, int p2, int p3)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
				this.p3 = p3;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			string p1;
			public string P1 {
				get { return p1; }
			}

			int p2;
			public int P2 {
				get { return p2; }
			}

			int p3;
			public int P3 {
				get { return p3; }
			}
		}

		/// <summary>
		/// Holds the int and long of one OnLoadCanceled callback on the listener, which is distinct
		/// from the Loader callback of the same name on the outer class.
		/// </summary>
		public class LoadCanceledEventArgs : global::System.EventArgs {
			public LoadCanceledEventArgs (int p0, long p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			long p1;
			public long P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Holds the int and long of one OnLoadCompleted callback. No value is checked or changed
		/// on the way in.
		/// </summary>
		public class LoadCompletedEventArgs : global::System.EventArgs {
			public LoadCompletedEventArgs (int p0, long p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			long p1;
			public long P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Holds all seven OnLoadStarted arguments in descriptor order, with P0 through P6 matching
		/// p0 through p6.
		/// </summary>
		public class LoadStartedEventArgs : global::System.EventArgs {
			public LoadStartedEventArgs (int p0, string p1, int p2, bool p3, int p4, int p5, long p6)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
				this.p3 = p3;
				this.p4 = p4;
				this.p5 = p5;
				this.p6 = p6;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			string p1;
			public string P1 {
				get { return p1; }
			}

			int p2;
			public int P2 {
				get { return p2; }
			}

			bool p3;
			public bool P3 {
				get { return p3; }
			}

			int p4;
			public int P4 {
				get { return p4; }
			}

			int p5;
			public int P5 {
				get { return p5; }
			}

			long p6;
			public long P6 {
				get { return p6; }
			}
		}

		/// <summary>
		/// Holds the three ints and the long of one OnUpstreamDiscarded callback.
		/// </summary>
		public class UpstreamDiscardedEventArgs : global::System.EventArgs {
			public UpstreamDiscardedEventArgs (int p0, int p1, int p2, long p3)
			{
				this.p0 = p0;
				this.p1 = p1;
				this.p2 = p2;
				this.p3 = p3;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}

			int p2;
			public int P2 {
				get { return p2; }
			}

			long p3;
			public long P3 {
				get { return p3; }
			}
		}

		/// <summary>
		/// Holds the int and IOException of one OnUpstreamError callback. The exception wrapper is
		/// stored as received, not copied.
		/// </summary>
		public class UpstreamErrorEventArgs : global::System.EventArgs {
			public UpstreamErrorEventArgs (int p0, global::Java.IO.IOException p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			int p0;
			public int P0 {
				get { return p0; }
			}

			global::Java.IO.IOException p1;
			public global::Java.IO.IOException P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Registered under a Java class name in the mono/ package, so the runtime pairs this
		/// managed type with a Java class that implements EventListener. Java code sees that object
		/// as an ordinary listener.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/google/android/exoplayer/chunk/ChunkSampleSource_EventListenerImplementor")]
		internal sealed class IEventListenerImplementor : global::Java.Lang.Object, IEventListener {

			/// <summary>
			/// Passed as sender to every handler invocation. It is set once in the constructor and
			/// not changed afterwards.
			/// </summary>
			object sender;

			/// <summary>
			/// Creates the Java peer by the registered class name with the no-argument descriptor
			/// ()V. Construction then finishes, and only afterwards is sender stored.
			/// </summary>
			public IEventListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/google/android/exoplayer/chunk/ChunkSampleSource_EventListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

#pragma warning disable 0169
			/// <summary>
			/// A public field, not an event, so callers combine handlers on it directly with +=. A
			/// null value means nothing is subscribed to this callback.
			/// </summary>
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.ConsumptionErrorEventArgs> OnConsumptionErrorHandler;
#pragma warning restore 0169

			public void OnConsumptionError (int p0, global::Java.IO.IOException p1)
			{
				// Copying the field to a local before the null test keeps another thread from
				// clearing it between the test and the call.
				var __h = OnConsumptionErrorHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.ConsumptionErrorEventArgs (p0, p1));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.DownstreamDiscardedEventArgs> OnDownstreamDiscardedHandler;
#pragma warning restore 0169

			public void OnDownstreamDiscarded (int p0, int p1, int p2, long p3)
			{
				// A DownstreamDiscardedEventArgs is allocated only when a handler is attached, so
				// a callback with no subscriber allocates nothing.
				var __h = OnDownstreamDiscardedHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.DownstreamDiscardedEventArgs (p0, p1, p2, p3));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.DownstreamFormatChangedEventArgs> OnDownstreamFormatChangedHandler;
#pragma warning restore 0169

			public void OnDownstreamFormatChanged (int p0, string p1, int p2, int p3)
			{
				// Same local-copy pattern. The string p1 goes into the event args as received.
				var __h = OnDownstreamFormatChangedHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.DownstreamFormatChangedEventArgs (p0, p1, p2, p3));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadCanceledEventArgs> OnLoadCanceledHandler;
#pragma warning restore 0169

			public void OnLoadCanceled (int p0, long p1)
			{
				// Snapshot of the handler, then an invocation with sender and fresh
				// LoadCanceledEventArgs.
				var __h = OnLoadCanceledHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadCanceledEventArgs (p0, p1));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadCompletedEventArgs> OnLoadCompletedHandler;
#pragma warning restore 0169

			public void OnLoadCompleted (int p0, long p1)
			{
				// Snapshot of the handler, then an invocation with sender and fresh
				// LoadCompletedEventArgs.
				var __h = OnLoadCompletedHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadCompletedEventArgs (p0, p1));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadStartedEventArgs> OnLoadStartedHandler;
#pragma warning restore 0169

			public void OnLoadStarted (int p0, string p1, int p2, bool p3, int p4, int p5, long p6)
			{
				// All seven arguments are packed into one LoadStartedEventArgs, in order.
				var __h = OnLoadStartedHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.LoadStartedEventArgs (p0, p1, p2, p3, p4, p5, p6));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.UpstreamDiscardedEventArgs> OnUpstreamDiscardedHandler;
#pragma warning restore 0169

			public void OnUpstreamDiscarded (int p0, int p1, int p2, long p3)
			{
				// Snapshot of the handler, then an invocation with sender and fresh
				// UpstreamDiscardedEventArgs.
				var __h = OnUpstreamDiscardedHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.UpstreamDiscardedEventArgs (p0, p1, p2, p3));
			}

#pragma warning disable 0169
			public EventHandler<global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.UpstreamErrorEventArgs> OnUpstreamErrorHandler;
#pragma warning restore 0169

			public void OnUpstreamError (int p0, global::Java.IO.IOException p1)
			{
				// Snapshot of the handler, then an invocation with sender and fresh
				// UpstreamErrorEventArgs.
				var __h = OnUpstreamErrorHandler;
				if (__h != null)
					__h (sender, new global::Com.Google.Android.Exoplayer.Chunk.ChunkSampleSource.UpstreamErrorEventArgs (p0, p1));
			}

			/// <summary>
			/// True only when all eight handler fields are null. A single remaining subscriber on
			/// any callback makes it false. A null value throws NullReferenceException on the first
			/// field read.
			/// </summary>
			internal static bool __IsEmpty (IEventListenerImplementor value)
			{
				return value.OnConsumptionErrorHandler == null && value.OnDownstreamDiscardedHandler == null && value.OnDownstreamFormatChangedHandler == null && value.OnLoadCanceledHandler == null && value.OnLoadCompletedHandler == null && value.OnLoadStartedHandler == null && value.OnUpstreamDiscardedHandler == null && value.OnUpstreamErrorHandler == null;
			}
		}

		/// <summary>
		/// Java constants exposed as C# consts under their registered names. Because C# consts are
		/// compiled into every assembly that uses them, editing a value here changes nothing on the
		/// Java side.
		/// </summary>
		public static class InterfaceConsts {

			/// <summary>
			/// The five values are distinct negatives from -1 to -5, so no two names share a value.
			/// </summary>
			[Register ("DISCONTINUITY_READ")]
			public const int DiscontinuityRead = -5;

			[Register ("END_OF_STREAM")]
			public const int EndOfStream = -1;

			[Register ("FORMAT_READ")]
			public const int FormatRead = -4;

			[Register ("NOTHING_READ")]
			public const int NothingRead = -2;

			[Register ("SAMPLE_READ")]
			public const int SampleRead = -3;
		}
	}
}
