/*
 * Exposes a Java CryptoInfo object to C# through JNI, so managed code can read and write its
 * fields and call its methods. Each property looks up its Java field ID once, caches it in a
 * static field, and then gets or sets the value on this instance's Handle. The public methods call
 * the matching Java methods, choosing a virtual or nonvirtual call by comparing the runtime type
 * with ThresholdType. The static n_ callbacks, reached through the delegates their Get...Handler
 * methods build, let Java call into managed overrides, and they pass arrays back and forth so that
 * changes made on either side reach the caller.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
	/// <summary>
	/// <para>Metadata describing the structure of a (possibly encrypted) sample. </para>
	/// </summary>
	/// <java-name>
	/// com/google/android/exoplayer/CryptoInfo
	/// </java-name>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/CryptoInfo", DoNotGenerateAcw=true)]
	public class CryptoInfo : global::Java.Lang.Object
	{
		/// <summary>
		/// JNI field IDs, one per Java field, shared by all instances; each stays zero until its
		/// property is first used, which then looks it up and reuses it from then on.
		/// </summary>
		static IntPtr iv_jfieldId;
		static IntPtr key_jfieldId;
		static IntPtr mode_jfieldId;
		static IntPtr numBytesOfClearData_jfieldId;
		static IntPtr numBytesOfEncryptedData_jfieldId;
		static IntPtr numSubSamples_jfieldId;

		/// <summary>
		/// Backs the Java byte[] field (signature "[B"); the getter hands the local reference from
		/// GetObjectField to JavaArray with TransferLocalRef, so the wrapper takes over releasing
		/// it.
		/// </summary>
		[global::Android.Runtime.Register ("iv")]
		public System.Collections.Generic.IList<byte> Iv {
			get {
				if (iv_jfieldId == IntPtr.Zero)
					iv_jfieldId = JNIEnv.GetFieldID (class_ref, "iv", "[B");
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (JNIEnv.GetObjectField (Handle, iv_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (iv_jfieldId == IntPtr.Zero)
					iv_jfieldId = JNIEnv.GetFieldID (class_ref, "iv", "[B");
				// The setter turns the managed list into a new local Java array, stores that
				// reference in the field, and then deletes the local reference; the field itself
				// keeps the array alive.
				IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, iv_jfieldId, native_value);
				// Without this delete, each set would leave a local reference behind, and repeated
				// sets inside one native frame would fill up the local reference table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Same access pattern as Iv, applied to the Java byte[] field named key.
		/// </summary>
		[global::Android.Runtime.Register ("key")]
		public System.Collections.Generic.IList<byte> Key {
			get {
				if (key_jfieldId == IntPtr.Zero)
					key_jfieldId = JNIEnv.GetFieldID (class_ref, "key", "[B");
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (JNIEnv.GetObjectField (Handle, key_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (key_jfieldId == IntPtr.Zero)
					key_jfieldId = JNIEnv.GetFieldID (class_ref, "key", "[B");
				IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, key_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// A plain int field ("I"): it is read and written by value, so no array handles need
		/// creating or freeing.
		/// </summary>
		[global::Android.Runtime.Register ("mode")]
		public int Mode {
			get {
				if (mode_jfieldId == IntPtr.Zero)
					mode_jfieldId = JNIEnv.GetFieldID (class_ref, "mode", "I");
				return JNIEnv.GetIntField (Handle, mode_jfieldId);
			}
			set {
				if (mode_jfieldId == IntPtr.Zero)
					mode_jfieldId = JNIEnv.GetFieldID (class_ref, "mode", "I");
				JNIEnv.SetField (Handle, mode_jfieldId, value);
			}
		}

		/// <summary>
		/// Java int[] field ("[I"); it is read and written with the same local-reference handling
		/// as Iv.
		/// </summary>
		[global::Android.Runtime.Register ("numBytesOfClearData")]
		public System.Collections.Generic.IList<int> NumBytesOfClearData {
			get {
				if (numBytesOfClearData_jfieldId == IntPtr.Zero)
					numBytesOfClearData_jfieldId = JNIEnv.GetFieldID (class_ref, "numBytesOfClearData", "[I");
				return global::Android.Runtime.JavaArray<int>.FromJniHandle (JNIEnv.GetObjectField (Handle, numBytesOfClearData_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (numBytesOfClearData_jfieldId == IntPtr.Zero)
					numBytesOfClearData_jfieldId = JNIEnv.GetFieldID (class_ref, "numBytesOfClearData", "[I");
				IntPtr native_value = global::Android.Runtime.JavaArray<int>.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, numBytesOfClearData_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Same pattern as NumBytesOfClearData, applied to the numBytesOfEncryptedData int[] field.
		/// </summary>
		[global::Android.Runtime.Register ("numBytesOfEncryptedData")]
		public System.Collections.Generic.IList<int> NumBytesOfEncryptedData {
			get {
				if (numBytesOfEncryptedData_jfieldId == IntPtr.Zero)
					numBytesOfEncryptedData_jfieldId = JNIEnv.GetFieldID (class_ref, "numBytesOfEncryptedData", "[I");
				return global::Android.Runtime.JavaArray<int>.FromJniHandle (JNIEnv.GetObjectField (Handle, numBytesOfEncryptedData_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (numBytesOfEncryptedData_jfieldId == IntPtr.Zero)
					numBytesOfEncryptedData_jfieldId = JNIEnv.GetFieldID (class_ref, "numBytesOfEncryptedData", "[I");
				IntPtr native_value = global::Android.Runtime.JavaArray<int>.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, numBytesOfEncryptedData_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Int field read and written directly, like Mode.
		/// </summary>
		[global::Android.Runtime.Register ("numSubSamples")]
		public int NumSubSamples {
			get {
				if (numSubSamples_jfieldId == IntPtr.Zero)
					numSubSamples_jfieldId = JNIEnv.GetFieldID (class_ref, "numSubSamples", "I");
				return JNIEnv.GetIntField (Handle, numSubSamples_jfieldId);
			}
			set {
				if (numSubSamples_jfieldId == IntPtr.Zero)
					numSubSamples_jfieldId = JNIEnv.GetFieldID (class_ref, "numSubSamples", "I");
				JNIEnv.SetField (Handle, numSubSamples_jfieldId, value);
			}
		}

		/// <summary>
		/// Caches the Java class reference; class_ref passes it by ref so FindClass fills it on the
		/// first call and returns the stored value on later calls.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/CryptoInfo", ref java_class_handle);
			}
		}

		/// <summary>
		/// The method wrappers use ThresholdClass and ThresholdType to tell a direct CryptoInfo
		/// instance from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CryptoInfo); }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer says whether this wrapper
		/// takes ownership of javaReference.
		/// </summary>
		protected CryptoInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='CryptoInfo']/constructor[@name='CryptoInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe CryptoInfo ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means the Java object exists, for example when Java
			// code constructed it, so creating a second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// For a managed subclass, the Java object is created from the subclass's own Java
				// type, so Java calls on it can reach the managed overrides; otherwise
				// CryptoInfo's no-argument constructor is called through a cached method ID.
				if (GetType () != typeof (CryptoInfo)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Holds the delegate built on first request, so JNINativeWrapper.CreateDelegate runs only
		/// once.
		/// </summary>
		static Delegate cb_getFrameworkCryptoInfoV16;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on FrameworkCryptoInfoV16, which is how the runtime
		/// finds the native callback for that getter.
		/// </summary>
		static Delegate GetGetFrameworkCryptoInfoV16Handler ()
		{
			if (cb_getFrameworkCryptoInfoV16 == null)
				cb_getFrameworkCryptoInfoV16 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFrameworkCryptoInfoV16);
			return cb_getFrameworkCryptoInfoV16;
		}

		/// <summary>
		/// Entry point when Java calls getFrameworkCryptoInfoV16 on a managed subclass: it finds
		/// the managed peer without taking ownership and returns a new local reference to the
		/// property's result.
		/// </summary>
		static IntPtr n_GetFrameworkCryptoInfoV16 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.CryptoInfo __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.CryptoInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FrameworkCryptoInfoV16);
		}
#pragma warning restore 0169

		static IntPtr id_getFrameworkCryptoInfoV16;
		/// <summary>
		/// Returns the result of the Java getFrameworkCryptoInfoV16 method, wrapped as an Android
		/// MediaCodec.CryptoInfo.
		/// </summary>
		public virtual unsafe global::Android.Media.MediaCodec.CryptoInfo FrameworkCryptoInfoV16 {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='CryptoInfo']/method[@name='getFrameworkCryptoInfoV16' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameworkCryptoInfoV16", "()Landroid/media/MediaCodec$CryptoInfo;", "GetGetFrameworkCryptoInfoV16Handler")]
			get {
				if (id_getFrameworkCryptoInfoV16 == IntPtr.Zero)
					id_getFrameworkCryptoInfoV16 = JNIEnv.GetMethodID (class_ref, "getFrameworkCryptoInfoV16", "()Landroid/media/MediaCodec$CryptoInfo;");

				// A direct instance uses a normal virtual call. A subclass makes a nonvirtual call
				// to ThresholdClass's implementation, so a managed override that calls base runs
				// the Java base method instead of dispatching back into itself. That branch looks
				// up the method ID again on each call.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Media.MediaCodec.CryptoInfo> (JNIEnv.CallObjectMethod  (Handle, id_getFrameworkCryptoInfoV16), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Media.MediaCodec.CryptoInfo> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFrameworkCryptoInfoV16", "()Landroid/media/MediaCodec$CryptoInfo;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for the Set callback, created on first request by the handler below.
		/// </summary>
		static Delegate cb_set_IarrayIarrayIarrayBarrayBI;
#pragma warning disable 0169
		static Delegate GetSet_IarrayIarrayIarrayBarrayBIHandler ()
		{
			if (cb_set_IarrayIarrayIarrayBarrayBI == null)
				cb_set_IarrayIarrayIarrayBarrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr, IntPtr, IntPtr, IntPtr, int>) n_Set_IarrayIarrayIarrayBarrayBI);
			return cb_set_IarrayIarrayIarrayBarrayBI;
		}

		/// <summary>
		/// Java-to-managed path for set: each Java array is copied into a managed array before the
		/// call, and each non-null one is copied back afterwards, so changes made by a managed
		/// override are visible to the Java caller.
		/// </summary>
		static void n_Set_IarrayIarrayIarrayBarrayBI (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, int p5)
		{
			global::Com.Google.Android.Exoplayer.CryptoInfo __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.CryptoInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			int[] p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			int[] p2 = (int[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (int));
			byte[] p3 = (byte[]) JNIEnv.GetArray (native_p3, JniHandleOwnership.DoNotTransfer, typeof (byte));
			byte[] p4 = (byte[]) JNIEnv.GetArray (native_p4, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.Set (p0, p1, p2, p3, p4, p5);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
			if (p3 != null)
				JNIEnv.CopyArray (p3, native_p3);
			if (p4 != null)
				JNIEnv.CopyArray (p4, native_p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for the Java set method with signature (I[I[I[B[BI)V, so the parameters
		/// run int, int[], int[], byte[], byte[], int.
		/// </summary>
		static IntPtr id_set_IarrayIarrayIarrayBarrayBI;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='CryptoInfo']/method[@name='set' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='int[]'] and parameter[3][@type='int[]'] and parameter[4][@type='byte[]'] and parameter[5][@type='byte[]'] and parameter[6][@type='int']]"
		[global::Android.Runtime.Register ("set", "(I[I[I[B[BI)V", "GetSet_IarrayIarrayIarrayBarrayBIHandler")]
		public virtual unsafe void Set (int p0, int[] p1, int[] p2, byte[] p3, byte[] p4, int p5)
		{
			if (id_set_IarrayIarrayIarrayBarrayBI == IntPtr.Zero)
				id_set_IarrayIarrayIarrayBarrayBI = JNIEnv.GetMethodID (class_ref, "set", "(I[I[I[B[BI)V");
			// Each managed array is copied into a new local Java array before the call, because
			// JNI cannot pass managed arrays directly.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			// Same virtual versus nonvirtual choice as in FrameworkCryptoInfoV16.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_set_IarrayIarrayIarrayBarrayBI, new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3), new JValue (native_p4), new JValue (p5));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "set", "(I[I[I[B[BI)V"), new JValue (p0), new JValue (native_p1), new JValue (native_p2), new JValue (native_p3), new JValue (native_p4), new JValue (p5));
			// After the call, each non-null array gets the Java array's contents copied back and
			// its local reference released. For example, if p1 is {0, 16} and the Java method
			// writes 8 into its first element, p1 reads {8, 16} afterwards.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			if (p2 != null) {
				JNIEnv.CopyArray (native_p2, p2);
				JNIEnv.DeleteLocalRef (native_p2);
			}
			if (p3 != null) {
				JNIEnv.CopyArray (native_p3, p3);
				JNIEnv.DeleteLocalRef (native_p3);
			}
			if (p4 != null) {
				JNIEnv.CopyArray (native_p4, p4);
				JNIEnv.DeleteLocalRef (native_p4);
			}
		}

		/// <summary>
		/// Cached delegate for the SetFromExtractorV16 callback.
		/// </summary>
		static Delegate cb_setFromExtractorV16_Landroid_media_MediaExtractor_;
#pragma warning disable 0169
		static Delegate GetSetFromExtractorV16_Landroid_media_MediaExtractor_Handler ()
		{
			if (cb_setFromExtractorV16_Landroid_media_MediaExtractor_ == null)
				cb_setFromExtractorV16_Landroid_media_MediaExtractor_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFromExtractorV16_Landroid_media_MediaExtractor_);
			return cb_setFromExtractorV16_Landroid_media_MediaExtractor_;
		}

		/// <summary>
		/// Java-to-managed path: it wraps the incoming MediaExtractor handle without taking
		/// ownership and forwards it to the virtual method.
		/// </summary>
		static void n_SetFromExtractorV16_Landroid_media_MediaExtractor_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.CryptoInfo __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.CryptoInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Media.MediaExtractor p0 = global::Java.Lang.Object.GetObject<global::Android.Media.MediaExtractor> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFromExtractorV16 (p0);
		}
#pragma warning restore 0169

		static IntPtr id_setFromExtractorV16_Landroid_media_MediaExtractor_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='CryptoInfo']/method[@name='setFromExtractorV16' and count(parameter)=1 and parameter[1][@type='android.media.MediaExtractor']]"
		[global::Android.Runtime.Register ("setFromExtractorV16", "(Landroid/media/MediaExtractor;)V", "GetSetFromExtractorV16_Landroid_media_MediaExtractor_Handler")]
		public virtual unsafe void SetFromExtractorV16 (global::Android.Media.MediaExtractor p0)
		{
			// The method ID is looked up once and cached; the call then follows the same virtual
			// versus nonvirtual rule as the other methods, passing the extractor through a JValue.
			if (id_setFromExtractorV16_Landroid_media_MediaExtractor_ == IntPtr.Zero)
				id_setFromExtractorV16_Landroid_media_MediaExtractor_ = JNIEnv.GetMethodID (class_ref, "setFromExtractorV16", "(Landroid/media/MediaExtractor;)V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setFromExtractorV16_Landroid_media_MediaExtractor_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFromExtractorV16", "(Landroid/media/MediaExtractor;)V"), new JValue (p0));
		}

	}
}
