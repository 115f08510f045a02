/*
 * Wraps a Java object that implements the SampleSource interface, so managed code can call it
 * through JNI, and also lets Java call into a managed ISampleSource. For calls from managed code,
 * each member looks up its Java method ID once against class_ref, caches it in a per-instance
 * field, and calls it on the wrapped handle. For calls from Java, each static Get...Handler method
 * builds and caches a delegate to a static n_ method. That method finds the managed peer for the
 * incoming handle and forwards the call. The constructor must run first: it checks the handle's
 * type and creates the global class reference that every lookup uses, and Dispose frees that
 * reference.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Exoplayer {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/SampleSource", DoNotGenerateAcw=true)]
	internal class ISampleSourceInvoker : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.ISampleSource {

		/// <summary>
		/// Resolved once, when the type is first used, and used only by Validate to type-check
		/// incoming handles; method IDs are looked up against class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/SampleSource");
		/// <summary>
		/// Global reference to the runtime class of the wrapped instance, which may be a class that
		/// implements SampleSource rather than the interface itself; this wrapper owns it and
		/// releases it in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Delegates to Java.Lang.Object.GetObject, which returns the managed peer for the handle;
		/// transfer states whether that call takes over the caller's JNI reference.
		/// </summary>
		public static new ISampleSource GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ISampleSource> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, so a handle whose object does not implement
		/// SampleSource fails with InvalidCastException, naming its actual class, before the base
		/// constructor receives the handle; a valid handle is returned unchanged so the check fits
		/// inline.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.SampleSource"));
			return handle;
		}

		/// <summary>
		/// The global ref is deleted only when set, and zeroed afterwards so a second Dispose does
		/// not delete it twice; the base call then handles the instance handle itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference that is valid only for the current JNI frame,
		/// so it is promoted to a global reference for the wrapper's lifetime and the local one is
		/// deleted at once.
		/// </summary>
		public ISampleSourceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Returns the same per-instance class reference that the method-ID lookups use.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ISampleSourceInvoker); }
		}

		/// <summary>
		/// The callback delegate is static because it does not depend on the instance, while the
		/// method ID is per instance because it is resolved against that instance's class_ref.
		/// </summary>
		static Delegate cb_getBufferedPositionUs;
		IntPtr id_getBufferedPositionUs;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='getBufferedPositionUs' and count(parameter)=0]"
		[Register ("getBufferedPositionUs", "()J", "GetGetBufferedPositionUsHandler")]
		public long BufferedPositionUs {
			get {
				// IntPtr.Zero marks an ID not yet resolved, so the JNI lookup happens only on the
				// first read; the "()J" signature means no arguments and a Java long result.
				if (id_getBufferedPositionUs == IntPtr.Zero)
					id_getBufferedPositionUs = JNIEnv.GetMethodID (class_ref, "getBufferedPositionUs", "()J");
				return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getBufferedPositionUs);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Matches the third argument of the Register attribute on BufferedPositionUs; the delegate
		/// is created on first request and reused after that.
		/// </summary>
		static Delegate GetGetBufferedPositionUsHandler ()
		{
			if (cb_getBufferedPositionUs == null)
				cb_getBufferedPositionUs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetBufferedPositionUs);
			return cb_getBufferedPositionUs;
		}

		/// <summary>
		/// Entry point when Java calls getBufferedPositionUs on an object backed by a managed
		/// implementation; DoNotTransfer leaves ownership of native__this with the Java caller.
		/// </summary>
		static long n_GetBufferedPositionUs (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BufferedPositionUs;
		}
#pragma warning restore 0169

		static Delegate cb_getTrackCount;
		IntPtr id_getTrackCount;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='getTrackCount' and count(parameter)=0]"
		[Register ("getTrackCount", "()I", "GetGetTrackCountHandler")]
		public int TrackCount {
			get {
				// Same lazy lookup; "()I" is a method with no arguments returning a Java int.
				if (id_getTrackCount == IntPtr.Zero)
					id_getTrackCount = JNIEnv.GetMethodID (class_ref, "getTrackCount", "()I");
				return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getTrackCount);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Matches the handler name registered on TrackCount and caches its delegate in the static
		/// field.
		/// </summary>
		static Delegate GetGetTrackCountHandler ()
		{
			if (cb_getTrackCount == null)
				cb_getTrackCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTrackCount);
			return cb_getTrackCount;
		}

		/// <summary>
		/// Finds the managed peer for the Java caller's handle without taking ownership and returns
		/// its TrackCount as a Java int.
		/// </summary>
		static int n_GetTrackCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TrackCount;
		}
#pragma warning restore 0169

		static Delegate cb_continueBuffering_J;
		IntPtr id_continueBuffering_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='continueBuffering' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("continueBuffering", "(J)Z", "GetContinueBuffering_JHandler")]
		public bool ContinueBuffering (long p0)
		{
			// Resolved on the first call only; "(J)Z" takes one long and returns a boolean.
			if (id_continueBuffering_J == IntPtr.Zero)
				id_continueBuffering_J = JNIEnv.GetMethodID (class_ref, "continueBuffering", "(J)Z");
			// The long is wrapped in a JValue so it can be passed through the JNI argument list.
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_continueBuffering_J, new JValue (p0));
		}

#pragma warning disable 0169
		/// <summary>
		/// The Func type parameters list the JNI environment, the instance, the long argument and
		/// the bool result, in that order.
		/// </summary>
		static Delegate GetContinueBuffering_JHandler ()
		{
			if (cb_continueBuffering_J == null)
				cb_continueBuffering_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, bool>) n_ContinueBuffering_J);
			return cb_continueBuffering_J;
		}

		/// <summary>
		/// Forwards the long from Java unchanged and returns the managed implementation's result.
		/// </summary>
		static bool n_ContinueBuffering_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ContinueBuffering (p0);
		}
#pragma warning restore 0169

		static Delegate cb_disable_I;
		IntPtr id_disable_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='disable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("disable", "(I)V", "GetDisable_IHandler")]
		public void Disable (int p0)
		{
			// "(I)V" takes one int and returns nothing.
			if (id_disable_I == IntPtr.Zero)
				id_disable_I = JNIEnv.GetMethodID (class_ref, "disable", "(I)V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_disable_I, new JValue (p0));
		}

#pragma warning disable 0169
		/// <summary>
		/// Action rather than Func because the Java method returns void.
		/// </summary>
		static Delegate GetDisable_IHandler ()
		{
			if (cb_disable_I == null)
				cb_disable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_Disable_I);
			return cb_disable_I;
		}

		/// <summary>
		/// Forwards the int argument to the managed implementation's Disable.
		/// </summary>
		static void n_Disable_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Disable (p0);
		}
#pragma warning restore 0169

		static Delegate cb_enable_IJ;
		IntPtr id_enable_IJ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='enable' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("enable", "(IJ)V", "GetEnable_IJHandler")]
		public void Enable (int p0, long p1)
		{
			// "(IJ)V" is an int followed by a long, returning void.
			if (id_enable_IJ == IntPtr.Zero)
				id_enable_IJ = JNIEnv.GetMethodID (class_ref, "enable", "(IJ)V");
			// The JValues must be passed in signature order, int then long; swapping them would
			// break the call, because the argument list no longer matches the signature.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_enable_IJ, new JValue (p0), new JValue (p1));
		}

#pragma warning disable 0169
		/// <summary>
		/// Delegate shape (env, this, int, long) mirrors the "(IJ)V" signature.
		/// </summary>
		static Delegate GetEnable_IJHandler ()
		{
			if (cb_enable_IJ == null)
				cb_enable_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_Enable_IJ);
			return cb_enable_IJ;
		}

		/// <summary>
		/// Passes both arguments through in the order Java supplied them.
		/// </summary>
		static void n_Enable_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enable (p0, p1);
		}
#pragma warning restore 0169

		static Delegate cb_getTrackInfo_I;
		IntPtr id_getTrackInfo_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='getTrackInfo' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfo_IHandler")]
		public global::Com.Google.Android.Exoplayer.TrackInfo GetTrackInfo (int p0)
		{
			// The return type is an object, so the signature names the TrackInfo class in full.
			if (id_getTrackInfo_I == IntPtr.Zero)
				id_getTrackInfo_I = JNIEnv.GetMethodID (class_ref, "getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;");
			// CallObjectMethod yields a local reference; TransferLocalRef hands it to the returned
			// TrackInfo wrapper so that wrapper, not this method, takes over the reference.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.TrackInfo> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getTrackInfo_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// The object result appears as IntPtr in the delegate type because Java receives it as a
		/// JNI reference.
		/// </summary>
		static Delegate GetGetTrackInfo_IHandler ()
		{
			if (cb_getTrackInfo_I == null)
				cb_getTrackInfo_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetTrackInfo_I);
			return cb_getTrackInfo_I;
		}

		/// <summary>
		/// Called from Java with a track index; the managed TrackInfo must be turned back into a
		/// JNI handle before returning.
		/// </summary>
		static IntPtr n_GetTrackInfo_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle produces a local reference that the Java caller receives as the
			// method result.
			return JNIEnv.ToLocalJniHandle (__this.GetTrackInfo (p0));
		}
#pragma warning restore 0169

		static Delegate cb_prepare;
		IntPtr id_prepare;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='prepare' and count(parameter)=0]"
		[Register ("prepare", "()Z", "GetPrepareHandler")]
		public bool Prepare ()
		{
			// "()Z" takes no arguments and returns a boolean.
			if (id_prepare == IntPtr.Zero)
				id_prepare = JNIEnv.GetMethodID (class_ref, "prepare", "()Z");
			return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_prepare);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate for calls from Java to prepare on a managed implementation.
		/// </summary>
		static Delegate GetPrepareHandler ()
		{
			if (cb_prepare == null)
				cb_prepare = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Prepare);
			return cb_prepare;
		}

		/// <summary>
		/// Returns the managed implementation's Prepare result to the Java caller.
		/// </summary>
		static bool n_Prepare (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Prepare ();
		}
#pragma warning restore 0169

		static Delegate cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
		IntPtr id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='readData' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='com.google.android.exoplayer.MediaFormatHolder'] and parameter[4][@type='com.google.android.exoplayer.SampleHolder'] and parameter[5][@type='boolean']]"
		[Register ("readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I", "GetReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_ZHandler")]
		public int ReadData (int p0, long p1, global::Com.Google.Android.Exoplayer.MediaFormatHolder p2, global::Com.Google.Android.Exoplayer.SampleHolder p3, bool p4)
		{
			// The method ID is keyed by the full signature, so it identifies this readData
			// overload even if the class has others.
			if (id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z == IntPtr.Zero)
				id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z = JNIEnv.GetMethodID (class_ref, "readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I");
			// Five JValues follow the "(IJ...Z)I" order: int, long, the two holder objects passed
			// by handle, then the boolean.
			int __ret = JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
			return __ret;
		}

#pragma warning disable 0169
		/// <summary>
		/// Object parameters appear as IntPtr in the delegate type and are converted back to
		/// managed wrappers inside the n_ method.
		/// </summary>
		static Delegate GetReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_ZHandler ()
		{
			if (cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z == null)
				cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long, IntPtr, IntPtr, bool, int>) n_ReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z);
			return cb_readData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z;
		}

		/// <summary>
		/// native_p2 and native_p3 are JNI references to the holder objects the Java caller passed
		/// in.
		/// </summary>
		static int n_ReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_Z (IntPtr jnienv, IntPtr native__this, int p0, long p1, IntPtr native_p2, IntPtr native_p3, bool p4)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both holders are wrapped with DoNotTransfer, so the Java caller keeps ownership of
			// their references.
			global::Com.Google.Android.Exoplayer.MediaFormatHolder p2 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.MediaFormatHolder> (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.SampleHolder p3 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (native_p3, JniHandleOwnership.DoNotTransfer);
			// The int result goes straight back to Java without conversion.
			int __ret = __this.ReadData (p0, p1, p2, p3, p4);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate cb_release;
		IntPtr id_release;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler")]
		public void Release ()
		{
			// "()V" takes no arguments and returns nothing.
			if (id_release == IntPtr.Zero)
				id_release = JNIEnv.GetMethodID (class_ref, "release", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_release);
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate through which Java reaches a managed Release.
		/// </summary>
		static Delegate GetReleaseHandler ()
		{
			if (cb_release == null)
				cb_release = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Release);
			return cb_release;
		}

		/// <summary>
		/// Forwards release from Java to the managed implementation; Dispose of this wrapper is a
		/// separate, managed-side step.
		/// </summary>
		static void n_Release (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Release ();
		}
#pragma warning restore 0169

		static Delegate cb_seekToUs_J;
		IntPtr id_seekToUs_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/interface[@name='SampleSource']/method[@name='seekToUs' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("seekToUs", "(J)V", "GetSeekToUs_JHandler")]
		public void SeekToUs (long p0)
		{
			// "(J)V" takes one long and returns nothing.
			if (id_seekToUs_J == IntPtr.Zero)
				id_seekToUs_J = JNIEnv.GetMethodID (class_ref, "seekToUs", "(J)V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_seekToUs_J, new JValue (p0));
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the delegate with shape (env, this, long) for Java calls to seekToUs.
		/// </summary>
		static Delegate GetSeekToUs_JHandler ()
		{
			if (cb_seekToUs_J == null)
				cb_seekToUs_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SeekToUs_J);
			return cb_seekToUs_J;
		}

		/// <summary>
		/// Forwards the long position from Java unchanged to the managed SeekToUs.
		/// </summary>
		static void n_SeekToUs_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.ISampleSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.ISampleSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SeekToUs (p0);
		}
#pragma warning restore 0169
	}
}
