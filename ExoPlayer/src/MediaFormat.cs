/*
 * Exposes the Java class com.google.android.exoplayer.MediaFormat to managed code through JNI,
 * without reimplementing any of its logic. Properties read and write the Java object's instance
 * fields, static factories call Java static methods and wrap the returned object, and instance
 * methods call Java methods on the wrapped handle. The static n_ callbacks let Java reach managed
 * overrides of the virtual members. All members share lazily filled static field IDs, method IDs
 * and a class handle. Each member first resolves the class through class_ref, then looks up and
 * caches its own ID, before touching the Java object.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;

namespace Com.Google.Android.Exoplayer
{
	/// <summary>
	/// DoNotGenerateAcw tells the Xamarin toolchain not to emit a Java callable wrapper, because
	/// the named Java class already exists and this type only binds to it.
	/// </summary>
	[Register ("com/google/android/exoplayer/MediaFormat", DoNotGenerateAcw = true)]
	public class MediaFormat : Java.Lang.Object
	{
		/// <summary>
		/// Bound by the Register attribute to the Java constant NO_VALUE; being a const, the value
		/// -1 is compiled into callers rather than read from Java.
		/// </summary>
		[Register ("NO_VALUE")]
		public const int NoValue = -1;

		/// <summary>
		/// JNI field IDs stay zero until the matching property is first used, then are reused for
		/// every later access. One ID is valid for all instances as long as the class stays loaded.
		/// </summary>
		static IntPtr bitrate_jfieldId;
		static IntPtr channelCount_jfieldId;
		static IntPtr height_jfieldId;
		static IntPtr initializationData_jfieldId;
		static IntPtr maxInputSize_jfieldId;
		static IntPtr mimeType_jfieldId;
		static IntPtr pixelWidthHeightRatio_jfieldId;
		static IntPtr sampleRate_jfieldId;
		static IntPtr width_jfieldId;

		/// <summary>
		/// Filled by JNIEnv.FindClass the first time class_ref is read, so later reads reuse the
		/// stored class reference.
		/// </summary>
		internal static IntPtr java_class_handle;

		/// <summary>
		/// Method IDs follow the same zero-until-first-use caching as the field IDs; the long names
		/// keep each overload's ID separate.
		/// </summary>
		static IntPtr id_getFrameworkMediaFormatV16;
		/// <summary>
		/// Created once by the matching Get...Handler method and returned on every later request,
		/// so the delegate stays reachable while Java holds a native method bound to it.
		/// </summary>
		static Delegate cb_getMaxVideoHeight;
		static IntPtr id_getMaxVideoHeight;
		static Delegate cb_getMaxVideoWidth;
		static IntPtr id_getMaxVideoWidth;
		static IntPtr id_createAudioFormat_Ljava_lang_String_IIIILjava_util_List_;
		static IntPtr id_createAudioFormat_Ljava_lang_String_IIILjava_util_List_;
		static IntPtr id_createFormatForMimeType_Ljava_lang_String_;
		static IntPtr id_createFromFrameworkMediaFormatV16_Landroid_media_MediaFormat_;
		static IntPtr id_createTtmlFormat;
		static IntPtr id_createVideoFormat_Ljava_lang_String_IIIFLjava_util_List_;
		static IntPtr id_createVideoFormat_Ljava_lang_String_IIILjava_util_List_;
		static Delegate cb_equals_Lcom_google_android_exoplayer_MediaFormat_Z;
		static IntPtr id_equals_Lcom_google_android_exoplayer_MediaFormat_Z;
		static Delegate cb_setMaxVideoDimensions_II;
		static IntPtr id_setMaxVideoDimensions_II;

		[Register ("bitrate")]
		public int Bitrate {
			// The "I" descriptor means a Java int field; a descriptor that does not match the Java
			// declaration makes GetFieldID fail.
			get {
				if (bitrate_jfieldId == IntPtr.Zero)
					bitrate_jfieldId = JNIEnv.GetFieldID (class_ref, "bitrate", "I");
				return JNIEnv.GetIntField (Handle, bitrate_jfieldId);
			}
			set {
				if (bitrate_jfieldId == IntPtr.Zero)
					bitrate_jfieldId = JNIEnv.GetFieldID (class_ref, "bitrate", "I");
				JNIEnv.SetField (Handle, bitrate_jfieldId, value);
			}
		}

		[Register ("channelCount")]
		public int ChannelCount {
			get {
				if (channelCount_jfieldId == IntPtr.Zero)
					channelCount_jfieldId = JNIEnv.GetFieldID (class_ref, "channelCount", "I");
				return JNIEnv.GetIntField (Handle, channelCount_jfieldId);
			}
			set {
				if (channelCount_jfieldId == IntPtr.Zero)
					channelCount_jfieldId = JNIEnv.GetFieldID (class_ref, "channelCount", "I");
				JNIEnv.SetField (Handle, channelCount_jfieldId, value);
			}
		}

		[Register ("height")]
		public int Height {
			get {
				if (height_jfieldId == IntPtr.Zero)
					height_jfieldId = JNIEnv.GetFieldID (class_ref, "height", "I");
				return JNIEnv.GetIntField (Handle, height_jfieldId);
			}
			set {
				if (height_jfieldId == IntPtr.Zero)
					height_jfieldId = JNIEnv.GetFieldID (class_ref, "height", "I");
				JNIEnv.SetField (Handle, height_jfieldId, value);
			}
		}

		[Register ("initializationData")]
		public System.Collections.IList InitializationData {
			get {
				if (initializationData_jfieldId == IntPtr.Zero)
					initializationData_jfieldId = JNIEnv.GetFieldID (class_ref, "initializationData", "Ljava/util/List;");
				// GetObjectField returns a new local reference. Passing TransferLocalRef hands it
				// to the wrapper, which releases it, so the getter needs no DeleteLocalRef.
				IntPtr fieldValue = JNIEnv.GetObjectField (Handle, initializationData_jfieldId);
				return JavaList.FromJniHandle (fieldValue, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (initializationData_jfieldId == IntPtr.Zero)
					initializationData_jfieldId = JNIEnv.GetFieldID (class_ref, "initializationData", "Ljava/util/List;");
				// The converted list is a local reference this setter owns. SetField stores the
				// object in the Java field but does not take that reference, so the finally block
				// deletes it even when SetField throws.
				IntPtr listHandle = JavaList.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, initializationData_jfieldId, listHandle);
				} finally {
					JNIEnv.DeleteLocalRef (listHandle);
				}
			}
		}

		[Register ("maxInputSize")]
		public int MaxInputSize {
			get {
				if (maxInputSize_jfieldId == IntPtr.Zero)
					maxInputSize_jfieldId = JNIEnv.GetFieldID (class_ref, "maxInputSize", "I");
				return JNIEnv.GetIntField (Handle, maxInputSize_jfieldId);
			}
			set {
				if (maxInputSize_jfieldId == IntPtr.Zero)
					maxInputSize_jfieldId = JNIEnv.GetFieldID (class_ref, "maxInputSize", "I");
				JNIEnv.SetField (Handle, maxInputSize_jfieldId, value);
			}
		}

		[Register ("mimeType")]
		public string MimeType {
			get {
				if (mimeType_jfieldId == IntPtr.Zero)
					mimeType_jfieldId = JNIEnv.GetFieldID (class_ref, "mimeType", "Ljava/lang/String;");
				IntPtr fieldValue = JNIEnv.GetObjectField (Handle, mimeType_jfieldId);
				// TransferLocalRef makes GetString release the field's local reference after
				// reading the characters into a managed string.
				return JNIEnv.GetString (fieldValue, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mimeType_jfieldId == IntPtr.Zero)
					mimeType_jfieldId = JNIEnv.GetFieldID (class_ref, "mimeType", "Ljava/lang/String;");
				// NewString yields a local reference that must be deleted here. Otherwise repeated
				// sets on a long-lived native frame keep filling the JNI local reference table.
				IntPtr stringHandle = JNIEnv.NewString (value);
				try {
					JNIEnv.SetField (Handle, mimeType_jfieldId, stringHandle);
				} finally {
					JNIEnv.DeleteLocalRef (stringHandle);
				}
			}
		}

		[Register ("pixelWidthHeightRatio")]
		public float PixelWidthHeightRatio {
			get {
				if (pixelWidthHeightRatio_jfieldId == IntPtr.Zero)
					pixelWidthHeightRatio_jfieldId = JNIEnv.GetFieldID (class_ref, "pixelWidthHeightRatio", "F");
				return JNIEnv.GetFloatField (Handle, pixelWidthHeightRatio_jfieldId);
			}
			set {
				if (pixelWidthHeightRatio_jfieldId == IntPtr.Zero)
					pixelWidthHeightRatio_jfieldId = JNIEnv.GetFieldID (class_ref, "pixelWidthHeightRatio", "F");
				JNIEnv.SetField (Handle, pixelWidthHeightRatio_jfieldId, value);
			}
		}

		[Register ("sampleRate")]
		public int SampleRate {
			get {
				if (sampleRate_jfieldId == IntPtr.Zero)
					sampleRate_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleRate", "I");
				return JNIEnv.GetIntField (Handle, sampleRate_jfieldId);
			}
			set {
				if (sampleRate_jfieldId == IntPtr.Zero)
					sampleRate_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleRate", "I");
				JNIEnv.SetField (Handle, sampleRate_jfieldId, value);
			}
		}

		[Register ("width")]
		public int Width {
			get {
				if (width_jfieldId == IntPtr.Zero)
					width_jfieldId = JNIEnv.GetFieldID (class_ref, "width", "I");
				return JNIEnv.GetIntField (Handle, width_jfieldId);
			}
			set {
				if (width_jfieldId == IntPtr.Zero)
					width_jfieldId = JNIEnv.GetFieldID (class_ref, "width", "I");
				JNIEnv.SetField (Handle, width_jfieldId, value);
			}
		}

		/// <summary>
		/// FindClass with a ref argument returns the cached handle once java_class_handle is set,
		/// and resolves the class by its slash-separated JNI name only on first use.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/google/android/exoplayer/MediaFormat", ref java_class_handle); }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark the boundary between this binding and managed
		/// subclasses. The virtual members compare GetType() against ThresholdType to choose
		/// between virtual and nonvirtual Java calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MediaFormat); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; t decides whether the
		/// wrapper adopts the incoming reference or only copies it.
		/// </summary>
		protected MediaFormat (IntPtr ptr, JniHandleOwnership t)
			:base (ptr, t)
		{
		}

		public global::Android.Media.MediaFormat FrameworkMediaFormatV16 {
			[Register ("getFrameworkMediaFormatV16", "()Landroid/media/MediaFormat;", "GetGetFrameworkMediaFormatV16Handler")]
			get {
				if (id_getFrameworkMediaFormatV16 == IntPtr.Zero)
					id_getFrameworkMediaFormatV16 = JNIEnv.GetMethodID (class_ref, "getFrameworkMediaFormatV16", "()Landroid/media/MediaFormat;");
				// The Java method returns a local reference. GetObject wraps it as the platform
				// Android.Media.MediaFormat and takes ownership of that reference through
				// TransferLocalRef.
				return Java.Lang.Object.GetObject<global::Android.Media.MediaFormat> (JNIEnv.CallObjectMethod (Handle, id_getFrameworkMediaFormatV16), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Named in the Register attribute on MaxVideoHeight, so the runtime calls this to get the
		/// delegate it binds to the Java method when a managed subclass overrides the property.
		/// </summary>
		static Delegate GetGetMaxVideoHeightHandler ()
		{
			if (cb_getMaxVideoHeight == null)
				cb_getMaxVideoHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxVideoHeight);
			return cb_getMaxVideoHeight;
		}

		static int n_GetMaxVideoHeight (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the JNI caller owns native__this. The lookup returns the
			// managed peer, so a managed override of MaxVideoHeight runs.
			MediaFormat self = Java.Lang.Object.GetObject<MediaFormat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return self.MaxVideoHeight;
		}

		public virtual int MaxVideoHeight {
			[Register ("getMaxVideoHeight", "()I", "GetGetMaxVideoHeightHandler")]
			get {
				if (id_getMaxVideoHeight == IntPtr.Zero)
					id_getMaxVideoHeight = JNIEnv.GetMethodID (class_ref, "getMaxVideoHeight", "()I");
				// With an exact MediaFormat a normal virtual call is made. For a managed subclass,
				// for example one whose override reads base.MaxVideoHeight, GetType() differs, so
				// the nonvirtual call runs Java's own implementation. A virtual call there would
				// route back through n_GetMaxVideoHeight into the override and recurse.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getMaxVideoHeight);
				// Unlike the virtual path, this method ID is looked up on each call rather than
				// cached in id_getMaxVideoHeight.
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaxVideoHeight", "()I"));
			}
		}

		static Delegate GetGetMaxVideoWidthHandler ()
		{
			if (cb_getMaxVideoWidth == null)
				cb_getMaxVideoWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMaxVideoWidth);
			return cb_getMaxVideoWidth;
		}

		static int n_GetMaxVideoWidth (IntPtr jnienv, IntPtr native__this)
		{
			MediaFormat self = Java.Lang.Object.GetObject<MediaFormat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return self.MaxVideoWidth;
		}

		public virtual int MaxVideoWidth {
			[Register ("getMaxVideoWidth", "()I", "GetGetMaxVideoWidthHandler")]
			get {
				if (id_getMaxVideoWidth == IntPtr.Zero)
					id_getMaxVideoWidth = JNIEnv.GetMethodID (class_ref, "getMaxVideoWidth", "()I");
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getMaxVideoWidth);
				// Same dispatch rule as MaxVideoHeight: only an exact MediaFormat instance uses
				// the cached ID and a virtual call.
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaxVideoWidth", "()I"));
			}
		}

		/// <summary>
		/// The six arguments are packed in the order of the JNI descriptor: a String, four ints,
		/// then a List. Reordering the JValue entries would hand Java mismatched types.
		/// </summary>
		[Register ("createAudioFormat", "(Ljava/lang/String;IIIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateAudioFormat (string p0, int p1, int p2, int p3, int p4, IList<byte[]> p5)
		{
			if (id_createAudioFormat_Ljava_lang_String_IIIILjava_util_List_ == IntPtr.Zero)
				id_createAudioFormat_Ljava_lang_String_IIIILjava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "createAudioFormat", "(Ljava/lang/String;IIIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;");
			IntPtr mimeTypeHandle = JNIEnv.NewString (p0);
			// p5 is turned into a local java.util.List reference. It is released in the finally
			// block together with the string handle, whether or not the static call succeeds.
			IntPtr dataHandle = JavaList<byte[]>.ToLocalJniHandle (p5);
			try {
				JValue[] args = new JValue[6];
				args [0] = new JValue (mimeTypeHandle);
				args [1] = new JValue (p1);
				args [2] = new JValue (p2);
				args [3] = new JValue (p3);
				args [4] = new JValue (p4);
				args [5] = new JValue (dataHandle);
				// The factory's result is a local reference adopted by the returned wrapper, so
				// only the argument references need deleting.
				return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createAudioFormat_Ljava_lang_String_IIIILjava_util_List_, args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (mimeTypeHandle);
				JNIEnv.DeleteLocalRef (dataHandle);
			}
		}

		/// <summary>
		/// Differs from the overload above only by one fewer int before the List. It has its own
		/// method ID, because JNI resolves overloads by full descriptor.
		/// </summary>
		[Register ("createAudioFormat", "(Ljava/lang/String;IIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateAudioFormat (string p0, int p1, int p2, int p3, IList<byte[]> p4)
		{
			if (id_createAudioFormat_Ljava_lang_String_IIILjava_util_List_ == IntPtr.Zero)
				id_createAudioFormat_Ljava_lang_String_IIILjava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "createAudioFormat", "(Ljava/lang/String;IIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;");
			IntPtr mimeTypeHandle = JNIEnv.NewString (p0);
			IntPtr dataHandle = JavaList<byte[]>.ToLocalJniHandle (p4);
			try {
				JValue[] args = new JValue[5];
				args [0] = new JValue (mimeTypeHandle);
				args [1] = new JValue (p1);
				args [2] = new JValue (p2);
				args [3] = new JValue (p3);
				args [4] = new JValue (dataHandle);
				return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createAudioFormat_Ljava_lang_String_IIILjava_util_List_, args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (mimeTypeHandle);
				JNIEnv.DeleteLocalRef (dataHandle);
			}
		}

		/// <summary>
		/// Takes only p0, so the sole local reference to clean up is the Java string built from it.
		/// </summary>
		[Register ("createFormatForMimeType", "(Ljava/lang/String;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateFormatForMimeType (string p0)
		{
			if (id_createFormatForMimeType_Ljava_lang_String_ == IntPtr.Zero)
				id_createFormatForMimeType_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "createFormatForMimeType", "(Ljava/lang/String;)Lcom/google/android/exoplayer/MediaFormat;");
			IntPtr mimeTypeHandle = JNIEnv.NewString (p0);
			try {
				JValue[] args = new JValue[1];
				args [0] = new JValue (mimeTypeHandle);
				return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createFormatForMimeType_Ljava_lang_String_, args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (mimeTypeHandle);
			}
		}

		[Register ("createFromFrameworkMediaFormatV16", "(Landroid/media/MediaFormat;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateFromFrameworkMediaFormatV16 (global::Android.Media.MediaFormat p0)
		{
			if (id_createFromFrameworkMediaFormatV16_Landroid_media_MediaFormat_ == IntPtr.Zero)
				id_createFromFrameworkMediaFormatV16_Landroid_media_MediaFormat_ = JNIEnv.GetStaticMethodID (class_ref, "createFromFrameworkMediaFormatV16", "(Landroid/media/MediaFormat;)Lcom/google/android/exoplayer/MediaFormat;");
			// p0 is already a Java object wrapper, so JValue uses its existing handle and there is
			// no local reference to delete.
			JValue[] args = new JValue[1];
			args [0] = new JValue (p0);
			return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createFromFrameworkMediaFormatV16_Landroid_media_MediaFormat_, args), JniHandleOwnership.TransferLocalRef);
		}

		[Register ("createTtmlFormat", "()Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateTtmlFormat ()
		{
			if (id_createTtmlFormat == IntPtr.Zero)
				id_createTtmlFormat = JNIEnv.GetStaticMethodID (class_ref, "createTtmlFormat", "()Lcom/google/android/exoplayer/MediaFormat;");
			// No arguments, so the overload of CallStaticObjectMethod without an argument array is
			// used.
			return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createTtmlFormat), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Index 4 is a JValue built from a float to match the "F" in the descriptor; an int there
		/// would be read with the wrong type by Java.
		/// </summary>
		[Register ("createVideoFormat", "(Ljava/lang/String;IIIFLjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateVideoFormat (string p0, int p1, int p2, int p3, float p4, IList<byte[]> p5)
		{
			if (id_createVideoFormat_Ljava_lang_String_IIIFLjava_util_List_ == IntPtr.Zero)
				id_createVideoFormat_Ljava_lang_String_IIIFLjava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "createVideoFormat", "(Ljava/lang/String;IIIFLjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;");
			IntPtr mimeTypeHandle = JNIEnv.NewString (p0);
			IntPtr dataHandle = JavaList<byte[]>.ToLocalJniHandle (p5);
			try {
				JValue[] args = new JValue[6];
				args [0] = new JValue (mimeTypeHandle);
				args [1] = new JValue (p1);
				args [2] = new JValue (p2);
				args [3] = new JValue (p3);
				args [4] = new JValue (p4);
				args [5] = new JValue (dataHandle);
				return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createVideoFormat_Ljava_lang_String_IIIFLjava_util_List_, args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (mimeTypeHandle);
				JNIEnv.DeleteLocalRef (dataHandle);
			}
		}

		/// <summary>
		/// Same shape as the float-taking overload minus that float, with the List moved to index
		/// 4.
		/// </summary>
		[Register ("createVideoFormat", "(Ljava/lang/String;IIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;", "")]
		public static MediaFormat CreateVideoFormat (string p0, int p1, int p2, int p3, IList<byte[]> p4)
		{
			if (id_createVideoFormat_Ljava_lang_String_IIILjava_util_List_ == IntPtr.Zero)
				id_createVideoFormat_Ljava_lang_String_IIILjava_util_List_ = JNIEnv.GetStaticMethodID (class_ref, "createVideoFormat", "(Ljava/lang/String;IIILjava/util/List;)Lcom/google/android/exoplayer/MediaFormat;");
			IntPtr mimeTypeHandle = JNIEnv.NewString (p0);
			IntPtr dataHandle = JavaList<byte[]>.ToLocalJniHandle (p4);
			try {
				JValue[] args = new JValue[5];
				args [0] = new JValue (mimeTypeHandle);
				args [1] = new JValue (p1);
				args [2] = new JValue (p2);
				args [3] = new JValue (p3);
				args [4] = new JValue (dataHandle);
				return Java.Lang.Object.GetObject<MediaFormat> (JNIEnv.CallStaticObjectMethod (class_ref, id_createVideoFormat_Ljava_lang_String_IIILjava_util_List_, args), JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (mimeTypeHandle);
				JNIEnv.DeleteLocalRef (dataHandle);
			}
		}

		/// <summary>
		/// Provides the delegate the runtime binds to Java's equals(MediaFormat, boolean) when a
		/// managed subclass overrides Equals(MediaFormat, bool).
		/// </summary>
		static Delegate GetEquals_Lcom_google_android_exoplayer_MediaFormat_ZHandler ()
		{
			if (cb_equals_Lcom_google_android_exoplayer_MediaFormat_Z == null)
				cb_equals_Lcom_google_android_exoplayer_MediaFormat_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, bool>) n_Equals_Lcom_google_android_exoplayer_MediaFormat_Z);
			return cb_equals_Lcom_google_android_exoplayer_MediaFormat_Z;
		}

		static bool n_Equals_Lcom_google_android_exoplayer_MediaFormat_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			MediaFormat self = Java.Lang.Object.GetObject<MediaFormat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument object is wrapped without the jnienv pointer, and with DoNotTransfer,
			// since the Java caller still owns native_p0.
			MediaFormat other = Java.Lang.Object.GetObject<MediaFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			return self.Equals (other, p1);
		}

		/// <summary>
		/// This overload takes a MediaFormat and a bool, so a C# call with one argument resolves to
		/// object.Equals instead of this Java method.
		/// </summary>
		[Register ("equals", "(Lcom/google/android/exoplayer/MediaFormat;Z)Z", "GetEquals_Lcom_google_android_exoplayer_MediaFormat_ZHandler")]
		public virtual bool Equals (MediaFormat p0, bool p1)
		{
			if (id_equals_Lcom_google_android_exoplayer_MediaFormat_Z == IntPtr.Zero)
				id_equals_Lcom_google_android_exoplayer_MediaFormat_Z = JNIEnv.GetMethodID (class_ref, "equals", "(Lcom/google/android/exoplayer/MediaFormat;Z)Z");
			JValue[] args = new JValue[2];
			args [0] = new JValue (p0);
			args [1] = new JValue (p1);
			// Same threshold rule as the properties: only an exact MediaFormat instance makes a
			// virtual call, and subclasses call Java's implementation nonvirtually to avoid
			// re-entering their own override.
			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod (Handle, id_equals_Lcom_google_android_exoplayer_MediaFormat_Z, args);
			return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "equals", "(Lcom/google/android/exoplayer/MediaFormat;Z)Z"), args);
		}

		/// <summary>
		/// Provides the delegate the runtime binds to Java's setMaxVideoDimensions when a managed
		/// subclass overrides SetMaxVideoDimensions.
		/// </summary>
		static Delegate GetSetMaxVideoDimensions_IIHandler ()
		{
			if (cb_setMaxVideoDimensions_II == null)
				cb_setMaxVideoDimensions_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetMaxVideoDimensions_II);
			return cb_setMaxVideoDimensions_II;
		}

		static void n_SetMaxVideoDimensions_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			MediaFormat self = Java.Lang.Object.GetObject<MediaFormat> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards Java's two ints in their original order to the managed method, so an
			// override sees p0 and p1 as the Java caller passed them.
			self.SetMaxVideoDimensions (p0, p1);
		}

		[Register ("setMaxVideoDimensions", "(II)V", "GetSetMaxVideoDimensions_IIHandler")]
		public virtual void SetMaxVideoDimensions (int p0, int p1)
		{
			if (id_setMaxVideoDimensions_II == IntPtr.Zero)
				id_setMaxVideoDimensions_II = JNIEnv.GetMethodID (class_ref, "setMaxVideoDimensions", "(II)V");
			JValue[] args = new JValue[2];
			args [0] = new JValue (p0);
			args [1] = new JValue (p1);
			// The return after the virtual call matters, because falling through would run the
			// nonvirtual call as well and invoke the Java method twice.
			if (GetType () == ThresholdType) {
				JNIEnv.CallVoidMethod (Handle, id_setMaxVideoDimensions_II, args);
				return;
			}
			// Reached only by managed subclasses, and it calls Java's own implementation of the
			// method directly.
			JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMaxVideoDimensions", "(II)V"), args);
		}
	}

}
