/*
 * Exposes a Java extractor to C# and lets C# code stand in for one. Extractor holds the integer
 * result codes, and ExtractorConsts still exposes them under an obsolete name. IExtractorInvoker
 * wraps an existing Java object: the constructor checks the handle's class and keeps a global
 * reference to its runtime class. Each property or method looks up and caches a JNI method ID on
 * that class, then calls into Java. The static n_ handlers run the other way: Java calls them,
 * they find the managed IExtractor for the Java object and forward the call, and the cached
 * delegates hand them to the runtime.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;

namespace Com.Google.Android.Exoplayer.Parser {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/Extractor")]
	public abstract class Extractor {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_END_OF_STREAM']"
		[Register ("RESULT_END_OF_STREAM")]
		public const int ResultEndOfStream = 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_NEED_MORE_DATA']"
		[Register ("RESULT_NEED_MORE_DATA")]
		public const int ResultNeedMoreData = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_NEED_SAMPLE_HOLDER']"
		[Register ("RESULT_NEED_SAMPLE_HOLDER")]
		public const int ResultNeedSampleHolder = 32;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_READ_INDEX']"
		[Register ("RESULT_READ_INDEX")]
		public const int ResultReadIndex = 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_READ_INIT']"
		[Register ("RESULT_READ_INIT")]
		public const int ResultReadInit = 8;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/field[@name='RESULT_READ_SAMPLE']"
		[Register ("RESULT_READ_SAMPLE")]
		public const int ResultReadSample = 4;

		/// <summary>
		/// The internal constructor stops code outside this assembly from deriving from or creating
		/// Extractor, so the class serves only as a holder for the result-code constants.
		/// </summary>
		internal Extractor ()
		{
		}
	}

	/// <summary>
	/// Derives from Extractor only so the constants can still be reached under this older type
	/// name.
	/// </summary>
	[System.Obsolete ("Use the 'Extractor' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class ExtractorConsts : Extractor
	{

		/// <summary>
		/// With a private constructor and an abstract class, this type can never be created or
		/// subclassed, so only its inherited constants are usable.
		/// </summary>
		ExtractorConsts () {}

	}

	/// <summary>
	/// DoNotGenerateAcw tells the Android build not to create a Java wrapper class for this type,
	/// since it only wraps Java instances that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/Extractor", DoNotGenerateAcw=true)]
	internal class IExtractorInvoker : Java.Lang.Object, IExtractor {
		// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']"
		static readonly IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/parser/Extractor");
		/// <summary>
		/// Global reference to the runtime Java class of the wrapped object, so method lookups find
		/// that class's overrides; set in the constructor and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed IExtractor for a JNI handle, with transfer deciding whether the
		/// wrapper takes ownership of the handle.
		/// </summary>
		public static new IExtractor GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Parser.IExtractor> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object is not a
		/// com.google.android.exoplayer.parser.Extractor throws InvalidCastException before any
		/// wrapper state is set up.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.parser.Extractor"));
			return handle;
		}

		/// <summary>
		/// Deletes the class reference at most once; zeroing it afterwards keeps a second Dispose
		/// from deleting the same global reference again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs first as the argument to the base constructor, then the object's class
		/// reference is taken from the now-valid Handle.
		/// </summary>
		public IExtractorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer) 
		{
			// GetObjectClass returns a local reference, which is valid only within the current JNI
			// frame.
			IntPtr local_ref  = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// A global copy is kept so class_ref stays valid across calls and threads until
			// Dispose, and the local reference is freed straight after.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);

		}

		/// <summary>
		/// Points the runtime at the wrapped object's own Java class rather than the declared base
		/// class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IExtractorInvoker); }
		}

	#region "Event implementation for Com.Google.Android.Exoplayer.Parser.IExtractor"

	#region "Event implementation for GetFormat"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getFormat' and count(parameter)=0]"
		static Delegate cb_getFormat;
		/// <summary>
		/// Creates the JNI-callable delegate on first request and returns the same delegate after
		/// that, so each handler is wrapped only once.
		/// </summary>
		static Delegate GetGetFormatHandler ()
		{
			if (cb_getFormat == null)
				cb_getFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFormat);
			return cb_getFormat;
		}

		/// <summary>
		/// Entry point for Java calls to getFormat. It finds the managed object without taking
		/// ownership of the Java this reference, then returns the format as a local JNI handle.
		/// </summary>
		static IntPtr n_GetFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Format);
		}

		/// <summary>
		/// Cached per instance because the ID is looked up on this object's class_ref; zero means
		/// not yet looked up.
		/// </summary>
		IntPtr id_getFormat;
		public global::Com.Google.Android.Exoplayer.MediaFormat Format {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getFormat' and count(parameter)=0]"
			get {
				if (id_getFormat == IntPtr.Zero)
					id_getFormat = JNIEnv.GetMethodID (class_ref, "getFormat", "()Lcom/google/android/exoplayer/MediaFormat;");
				// CallObjectMethod yields a local reference, and TransferLocalRef hands it to the
				// returned wrapper so the wrapper frees it.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.MediaFormat> (JNIEnv.CallObjectMethod (Handle, id_getFormat), JniHandleOwnership.TransferLocalRef);
			}
		}
	#endregion

	#region "Event implementation for HasRelativeIndexOffsets"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='hasRelativeIndexOffsets' and count(parameter)=0]"
		static Delegate cb_hasRelativeIndexOffsets;
		static Delegate GetHasRelativeIndexOffsetsHandler ()
		{
			if (cb_hasRelativeIndexOffsets == null)
				cb_hasRelativeIndexOffsets = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasRelativeIndexOffsets);
			return cb_hasRelativeIndexOffsets;
		}

		/// <summary>
		/// A bool result crosses JNI directly, so no handle conversion is needed here.
		/// </summary>
		static bool n_HasRelativeIndexOffsets (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasRelativeIndexOffsets;
		}

		IntPtr id_hasRelativeIndexOffsets;
		public bool HasRelativeIndexOffsets {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='hasRelativeIndexOffsets' and count(parameter)=0]"
			get {
				// The signature ()Z names a method with no arguments that returns a Java boolean.
				if (id_hasRelativeIndexOffsets == IntPtr.Zero)
					id_hasRelativeIndexOffsets = JNIEnv.GetMethodID (class_ref, "hasRelativeIndexOffsets", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_hasRelativeIndexOffsets);
			}
		}
	#endregion

	#region "Event implementation for GetIndex"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getIndex' and count(parameter)=0]"
		static Delegate cb_getIndex;
		static Delegate GetGetIndexHandler ()
		{
			if (cb_getIndex == null)
				cb_getIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIndex);
			return cb_getIndex;
		}

		/// <summary>
		/// Same pattern as n_GetFormat, returning the managed SegmentIndex as a local JNI handle.
		/// </summary>
		static IntPtr n_GetIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Index);
		}

		IntPtr id_getIndex;
		public global::Com.Google.Android.Exoplayer.Parser.SegmentIndex Index {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getIndex' and count(parameter)=0]"
			get {
				if (id_getIndex == IntPtr.Zero)
					id_getIndex = JNIEnv.GetMethodID (class_ref, "getIndex", "()Lcom/google/android/exoplayer/parser/SegmentIndex;");
				// The returned SegmentIndex wrapper takes ownership of the local reference from
				// the call.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.SegmentIndex> (JNIEnv.CallObjectMethod (Handle, id_getIndex), JniHandleOwnership.TransferLocalRef);
			}
		}
	#endregion

	#region "Event implementation for GetPsshInfo"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getPsshInfo' and count(parameter)=0]"
		static Delegate cb_getPsshInfo;
		static Delegate GetGetPsshInfoHandler ()
		{
			if (cb_getPsshInfo == null)
				cb_getPsshInfo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPsshInfo);
			return cb_getPsshInfo;
		}

		/// <summary>
		/// Converts the managed dictionary into a local handle to a Java map before returning it to
		/// the Java caller.
		/// </summary>
		static IntPtr n_GetPsshInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaDictionary<global::Java.Util.UUID, byte[]>.ToLocalJniHandle (__this.PsshInfo);
		}

		IntPtr id_getPsshInfo;
		public global::System.Collections.Generic.IDictionary<global::Java.Util.UUID, byte[]> PsshInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='getPsshInfo' and count(parameter)=0]"
			get {
				// The Java method is declared to return java.util.Map, so the signature names Map,
				// not a typed dictionary.
				if (id_getPsshInfo == IntPtr.Zero)
					id_getPsshInfo = JNIEnv.GetMethodID (class_ref, "getPsshInfo", "()Ljava/util/Map;");
				// Wraps the returned Java map as an IDictionary keyed by UUID, taking ownership of
				// the local reference.
				return global::Android.Runtime.JavaDictionary<global::Java.Util.UUID, byte[]>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getPsshInfo), JniHandleOwnership.TransferLocalRef);
			}
		}
	#endregion

	#region "Event implementation for Read"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='read' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream'] and parameter[2][@type='com.google.android.exoplayer.SampleHolder']]"
		static Delegate cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_;
		static Delegate GetRead_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_Handler ()
		{
			if (cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_ == null)
				cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, int>) n_Read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_);
			return cb_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_;
		}

		/// <summary>
		/// The stream and sample-holder references belong to the Java caller, so they are wrapped
		/// with DoNotTransfer and stay valid after this returns; the int result of the managed Read
		/// goes back unchanged.
		/// </summary>
		static int n_Read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.SampleHolder p1 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (native_p1, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.Read (p0, p1);
			return __ret;
		}

		IntPtr id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_;
		/// <summary>
		/// Passes the stream and holder to Java as JValue arguments and returns Java's int result,
		/// which can be compared against the Extractor result constants.
		/// </summary>
		public int Read (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, global::Com.Google.Android.Exoplayer.SampleHolder p1)
		{
			if (id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_ == IntPtr.Zero)
				id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_ = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Lcom/google/android/exoplayer/SampleHolder;)I");
			// The argument order must match the signature: stream first, then sample holder.
			int __ret = JNIEnv.CallIntMethod (Handle, id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_, new JValue (p0), new JValue (p1));
			return __ret;
		}
	#endregion

	#region "Event implementation for SeekTo"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='Extractor']/method[@name='seekTo' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='boolean']]"
		static Delegate cb_seekTo_JZ;
		static Delegate GetSeekTo_JZHandler ()
		{
			if (cb_seekTo_JZ == null)
				cb_seekTo_JZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, bool, bool>) n_SeekTo_JZ);
			return cb_seekTo_JZ;
		}

		/// <summary>
		/// p0 and p1 arrive as a Java long and boolean and map straight to C# long and bool.
		/// </summary>
		static bool n_SeekTo_JZ (IntPtr jnienv, IntPtr native__this, long p0, bool p1)
		{
			global::Com.Google.Android.Exoplayer.Parser.IExtractor __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.IExtractor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SeekTo (p0, p1);
			return __ret;
		}

		IntPtr id_seekTo_JZ;
		public bool SeekTo (long p0, bool p1)
		{
			// In (JZ)Z, J is a long argument, Z a boolean argument, and the final Z a boolean
			// return.
			if (id_seekTo_JZ == IntPtr.Zero)
				id_seekTo_JZ = JNIEnv.GetMethodID (class_ref, "seekTo", "(JZ)Z");
			// Each JValue carries one primitive argument; the boolean Java returns is passed back
			// to the caller unchanged.
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_seekTo_JZ, new JValue (p0), new JValue (p1));
			return __ret;
		}
	#endregion

	#endregion

	}
}
