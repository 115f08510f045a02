/*
 * Wraps a Java object that implements the EbmlReader interface so managed code can use it as
 * IEbmlReader, and also lets Java call into a managed IEbmlReader. For calls from managed code to
 * Java, each member looks up its JNI method ID once against the per-instance class_ref and invokes
 * it on Handle. For calls from Java, the static n_ callbacks turn the native this pointer and
 * arguments back into managed objects and forward to the matching interface member. The
 * constructor must validate the handle and obtain class_ref before any member runs, and Dispose
 * releases that reference.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Webm {
	/// <summary>
	/// Binds this type to the Java interface name, and DoNotGenerateAcw stops a Java-side wrapper
	/// class from being generated for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/webm/EbmlReader", DoNotGenerateAcw=true)]
	internal class IEbmlReaderInvoker : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader {

		/// <summary>
		/// Resolved once, when the type is first initialized, and used only by Validate to test
		/// whether a handle implements the Java interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/parser/webm/EbmlReader");
		/// <summary>
		/// Global reference to the actual runtime class of the wrapped object; every method ID
		/// below is resolved against it rather than against the interface.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for handle, reusing an existing one where the runtime has
		/// it; transfer states whether this side takes over the JNI reference.
		/// </summary>
		public static global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (handle, transfer);
		}

		/// <summary>
		/// Runs as part of the base constructor call, so a handle of the wrong Java type throws
		/// InvalidCastException, naming both classes, before the wrapper takes ownership of it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.parser.webm.EbmlReader"));
			return handle;
		}

		/// <summary>
		/// The global class reference is deleted and then zeroed, so a second Dispose call skips
		/// the delete and does not free the same reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEbmlReaderInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only within the current JNI
			// frame.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (this.Handle);
			// It is promoted to a global reference so it stays usable for method ID lookups in
			// later calls on this instance.
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			// The local reference is freed straight away so repeated construction does not fill
			// the JNI local reference table.
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Reports the wrapped object's runtime class as the threshold class, using the global
		/// reference taken in the constructor.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		/// <summary>
		/// Reports this invoker as the managed threshold type, paired with ThresholdClass above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (IEbmlReaderInvoker); }
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getBytesRead callback, created on first request
		/// and then reused.
		/// </summary>
		static Delegate cb_getBytesRead;
		static Delegate GetGetBytesReadHandler ()
		{
			if (cb_getBytesRead == null)
				cb_getBytesRead = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetBytesRead);
			return cb_getBytesRead;
		}

		/// <summary>
		/// Called from Java with the JNI environment and the Java this pointer; DoNotTransfer
		/// leaves ownership of that reference with the caller.
		/// </summary>
		static long n_GetBytesRead (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.BytesRead;
		}

		/// <summary>
		/// Zero means the method ID has not yet been looked up; after the first lookup it is reused
		/// for every call on this instance.
		/// </summary>
		IntPtr id_getBytesRead;
		public long BytesRead {
			get {
				if (id_getBytesRead == IntPtr.Zero)
					id_getBytesRead = JNIEnv.GetMethodID (class_ref, "getBytesRead", "()J");
				long __ret = JNIEnv.CallLongMethod  (Handle, id_getBytesRead);
				return __ret;
			}
		}

		static Delegate cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		static Delegate GetRead_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler ()
		{
			if (cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == null)
				cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_Read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_);
			return cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		}

		/// <summary>
		/// Converts both the Java this pointer and the stream argument to managed objects without
		/// taking ownership, then returns the managed Read result to Java as an int.
		/// </summary>
		static int n_Read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			int __ret = __this.Read (p0);
			return __ret;
		}

		IntPtr id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		public int Read (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			if (id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)I");
			// The stream is passed as a JValue object argument, and the Java method's int result
			// is returned unchanged.
			int __ret = JNIEnv.CallIntMethod  (Handle, id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (p0));
			return __ret;
		}

		static Delegate cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI;
		static Delegate GetReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBIHandler ()
		{
			if (cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI == null)
				cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_ReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI);
			return cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI;
		}

		/// <summary>
		/// Java passes its own array; GetArray copies it into a new managed byte array before the
		/// managed ReadBytes runs.
		/// </summary>
		static void n_ReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] p1 = (byte[])JNIEnv.GetArray (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.ReadBytes (p0, p1, p2);
			// Copying the managed array back into the Java array makes bytes written by the
			// managed implementation visible to the Java caller; a null array skips this copy.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		IntPtr id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI;
		/// <summary>
		/// Unlike the ByteBuffer overload, a byte array cannot be shared across the JNI boundary,
		/// so it is copied in both directions.
		/// </summary>
		public void ReadBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, byte[] p1, int p2)
		{
			if (id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI == IntPtr.Zero)
				id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI = JNIEnv.GetMethodID (class_ref, "readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;[BI)V");
			// Creates a Java copy of p1; for an 8-byte p1 this is an 8-element Java array holding
			// the same values.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			JNIEnv.CallVoidMethod (Handle, id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI, new JValue (p0), new JValue (native_p1), new JValue (p2));
			if (p1 != null) {
				// After Java has written into its copy, all of its elements are copied back into
				// p1, so in that example all 8 bytes of p1 reflect what Java left there.
				JNIEnv.CopyArray (native_p1, p1);
				// The temporary Java array is released once its contents have been copied back.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I;
		static Delegate GetReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_IHandler ()
		{
			if (cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I == null)
				cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_ReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I);
			return cb_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I;
		}

		/// <summary>
		/// The ByteBuffer arrives as a Java object reference and is only wrapped, not copied, so
		/// writes through it reach the caller's buffer directly.
		/// </summary>
		static void n_ReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Java.Nio.ByteBuffer p1 = global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ReadBytes (p0, p1, p2);
		}

		IntPtr id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I;
		/// <summary>
		/// The ByteBuffer is passed by reference, so no copy-back step is needed here, unlike the
		/// byte array overload.
		/// </summary>
		public void ReadBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, global::Java.Nio.ByteBuffer p1, int p2)
		{
			if (id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I == IntPtr.Zero)
				id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I = JNIEnv.GetMethodID (class_ref, "readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Ljava/nio/ByteBuffer;I)V");
			JNIEnv.CallVoidMethod (Handle, id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I, new JValue (p0), new JValue (p1), new JValue (p2));
		}

		static Delegate cb_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		static Delegate GetReadVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler ()
		{
			if (cb_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == null)
				cb_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long>) n_ReadVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_);
			return cb_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		}

		/// <summary>
		/// Forwards to the managed ReadVarint and returns its long result to Java.
		/// </summary>
		static long n_ReadVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			long __ret = __this.ReadVarint (p0);
			return __ret;
		}

		IntPtr id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		public long ReadVarint (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			if (id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "readVarint", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)J");
			long __ret = JNIEnv.CallLongMethod  (Handle, id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (p0));
			return __ret;
		}

		static Delegate cb_reset;
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Forwards Java's reset call to the managed implementation with no arguments.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Reset ();
		}

		IntPtr id_reset;
		public void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_reset);
		}

		static Delegate cb_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I;
		static Delegate GetSkipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_IHandler ()
		{
			if (cb_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I == null)
				cb_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SkipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I);
			return cb_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I;
		}

		/// <summary>
		/// The int p1 arrives as a plain JNI value and needs no conversion, unlike the stream
		/// argument.
		/// </summary>
		static void n_SkipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SkipBytes (p0, p1);
		}

		IntPtr id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I;
		public void SkipBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, int p1)
		{
			if (id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I == IntPtr.Zero)
				id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I = JNIEnv.GetMethodID (class_ref, "skipBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;I)V");
			JNIEnv.CallVoidMethod  (Handle, id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I, new JValue (p0), new JValue (p1));
		}

	}
}
