/*
 * Exposes a Java track-fragment object to C# through JNI. Each property reads or writes one field
 * of the wrapped Java instance, and each method forwards one call to the Java method of the same
 * name. Every member looks up its JNI field or method ID the first time it is used and caches it
 * in a static IntPtr next to that member. All lookups resolve against the one Java class handle
 * held by class_ref. Primitive fields are read and written directly, while array and object fields
 * pass through temporary local references that each setter releases after storing.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Mp4 {
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/mp4/TrackFragment", DoNotGenerateAcw=true)]
	internal sealed class TrackFragment : global::Java.Lang.Object {
		
		/// <summary>
		/// Cached JNI field ID for the Java boolean field; zero means it has not been looked up
		/// yet, and once set it is shared by both accessors of the property below.
		/// </summary>
		static IntPtr definesEncryptionData_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='definesEncryptionData']"
		[global::Android.Runtime.Register ("definesEncryptionData")]
		public bool DefinesEncryptionData {
			get {
				// Looks the ID up only while it is still zero; "Z" is the JNI type code for a Java
				// boolean and must match the Java field, or the lookup fails.
				if (definesEncryptionData_jfieldId == IntPtr.Zero)
					definesEncryptionData_jfieldId = JNIEnv.GetFieldID (class_ref, "definesEncryptionData", "Z");
				// Reads the field straight from the Java instance behind Handle, so every get
				// returns the current Java value rather than a managed copy.
				return JNIEnv.GetBooleanField (Handle, definesEncryptionData_jfieldId);
			}
			set {
				// The setter repeats the lazy lookup because either accessor may be the first to
				// run.
				if (definesEncryptionData_jfieldId == IntPtr.Zero)
					definesEncryptionData_jfieldId = JNIEnv.GetFieldID (class_ref, "definesEncryptionData", "Z");
				JNIEnv.SetField (Handle, definesEncryptionData_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for the Java int field; "I" below is the JNI type code for int.
		/// </summary>
		static IntPtr length_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='length']"
		[global::Android.Runtime.Register ("length")]
		public int Length {
			get {
				if (length_jfieldId == IntPtr.Zero)
					length_jfieldId = JNIEnv.GetFieldID (class_ref, "length", "I");
				return JNIEnv.GetIntField (Handle, length_jfieldId);
			}
			set {
				if (length_jfieldId == IntPtr.Zero)
					length_jfieldId = JNIEnv.GetFieldID (class_ref, "length", "I");
				JNIEnv.SetField (Handle, length_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for an int array field; "[I" is the JNI type code for int[].
		/// </summary>
		static IntPtr sampleCompositionTimeOffsetTable_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleCompositionTimeOffsetTable']"
		[global::Android.Runtime.Register ("sampleCompositionTimeOffsetTable")]
		public global::System.Collections.Generic.IList<int> SampleCompositionTimeOffsetTable {
			get {
				if (sampleCompositionTimeOffsetTable_jfieldId == IntPtr.Zero)
					sampleCompositionTimeOffsetTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleCompositionTimeOffsetTable", "[I");
				// GetObjectField yields a new local reference to the Java array, and
				// TransferLocalRef hands that reference to the returned list, so the getter does
				// not delete it itself.
				return JavaArray<int>.FromJniHandle (JNIEnv.GetObjectField (Handle, sampleCompositionTimeOffsetTable_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleCompositionTimeOffsetTable_jfieldId == IntPtr.Zero)
					sampleCompositionTimeOffsetTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleCompositionTimeOffsetTable", "[I");
				// Builds a Java int array local reference from the managed list so it can be
				// stored in the field.
				IntPtr native_value = JavaArray<int>.ToLocalJniHandle (value);
				try {
					// Once set, the Java field holds its own reference to the array, so the local
					// one is no longer needed.
					JNIEnv.SetField (Handle, sampleCompositionTimeOffsetTable_jfieldId, native_value);
				} finally {
					// Deleting in finally frees the local reference even when SetField throws, so
					// repeated sets do not pile up local references.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for a long array field; "[J" is the JNI type code for long[], so each element
		/// is a 64-bit value.
		/// </summary>
		static IntPtr sampleDecodingTimeTable_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleDecodingTimeTable']"
		[global::Android.Runtime.Register ("sampleDecodingTimeTable")]
		public global::System.Collections.Generic.IList<long> SampleDecodingTimeTable {
			get {
				if (sampleDecodingTimeTable_jfieldId == IntPtr.Zero)
					sampleDecodingTimeTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDecodingTimeTable", "[J");
				return JavaArray<long>.FromJniHandle (JNIEnv.GetObjectField (Handle, sampleDecodingTimeTable_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleDecodingTimeTable_jfieldId == IntPtr.Zero)
					sampleDecodingTimeTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDecodingTimeTable", "[J");
				// Follows the same convert, store and release sequence as the int table setter,
				// with long elements.
				IntPtr native_value = JavaArray<long>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sampleDecodingTimeTable_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the int field behind SampleDescriptionIndex.
		/// </summary>
		static IntPtr sampleDescriptionIndex_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleDescriptionIndex']"
		[global::Android.Runtime.Register ("sampleDescriptionIndex")]
		public int SampleDescriptionIndex {
			get {
				if (sampleDescriptionIndex_jfieldId == IntPtr.Zero)
					sampleDescriptionIndex_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDescriptionIndex", "I");
				return JNIEnv.GetIntField (Handle, sampleDescriptionIndex_jfieldId);
			}
			set {
				if (sampleDescriptionIndex_jfieldId == IntPtr.Zero)
					sampleDescriptionIndex_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDescriptionIndex", "I");
				JNIEnv.SetField (Handle, sampleDescriptionIndex_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for an object field whose JNI type names the Java ParsableByteArray class in
		/// full.
		/// </summary>
		static IntPtr sampleEncryptionData_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleEncryptionData']"
		[global::Android.Runtime.Register ("sampleEncryptionData")]
		public global::Com.Google.Android.Exoplayer.Parser.Mp4.ParsableByteArray SampleEncryptionData {
			get {
				// An object field's descriptor uses the "L...;" form with slashes and must name
				// the exact Java type, or the lookup fails.
				if (sampleEncryptionData_jfieldId == IntPtr.Zero)
					sampleEncryptionData_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionData", "Lcom/google/android/exoplayer/parser/mp4/ParsableByteArray;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, sampleEncryptionData_jfieldId);
				// GetObject turns the local reference into a ParsableByteArray wrapper and takes
				// ownership of it through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Mp4.ParsableByteArray> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleEncryptionData_jfieldId == IntPtr.Zero)
					sampleEncryptionData_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionData", "Lcom/google/android/exoplayer/parser/mp4/ParsableByteArray;");
				// Converts the managed wrapper into a new local reference to its Java object so
				// that it can be passed to SetField.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, sampleEncryptionData_jfieldId, native_value);
				// Releases the local reference right after the store; the field keeps its own
				// reference to the object.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		
		/// <summary>
		/// Cached ID for the int field behind SampleEncryptionDataLength.
		/// </summary>
		static IntPtr sampleEncryptionDataLength_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleEncryptionDataLength']"
		[global::Android.Runtime.Register ("sampleEncryptionDataLength")]
		public int SampleEncryptionDataLength {
			get {
				if (sampleEncryptionDataLength_jfieldId == IntPtr.Zero)
					sampleEncryptionDataLength_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionDataLength", "I");
				return JNIEnv.GetIntField (Handle, sampleEncryptionDataLength_jfieldId);
			}
			set {
				if (sampleEncryptionDataLength_jfieldId == IntPtr.Zero)
					sampleEncryptionDataLength_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionDataLength", "I");
				JNIEnv.SetField (Handle, sampleEncryptionDataLength_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for the boolean field behind SampleEncryptionDataNeedsFill.
		/// </summary>
		static IntPtr sampleEncryptionDataNeedsFill_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleEncryptionDataNeedsFill']"
		[global::Android.Runtime.Register ("sampleEncryptionDataNeedsFill")]
		public bool SampleEncryptionDataNeedsFill {
			get {
				if (sampleEncryptionDataNeedsFill_jfieldId == IntPtr.Zero)
					sampleEncryptionDataNeedsFill_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionDataNeedsFill", "Z");
				return JNIEnv.GetBooleanField (Handle, sampleEncryptionDataNeedsFill_jfieldId);
			}
			set {
				if (sampleEncryptionDataNeedsFill_jfieldId == IntPtr.Zero)
					sampleEncryptionDataNeedsFill_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleEncryptionDataNeedsFill", "Z");
				JNIEnv.SetField (Handle, sampleEncryptionDataNeedsFill_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for a boolean array field; "[Z" is the JNI type code for boolean[].
		/// </summary>
		static IntPtr sampleHasSubsampleEncryptionTable_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleHasSubsampleEncryptionTable']"
		[global::Android.Runtime.Register ("sampleHasSubsampleEncryptionTable")]
		public global::System.Collections.Generic.IList<bool> SampleHasSubsampleEncryptionTable {
			get {
				if (sampleHasSubsampleEncryptionTable_jfieldId == IntPtr.Zero)
					sampleHasSubsampleEncryptionTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleHasSubsampleEncryptionTable", "[Z");
				// Returns a list over the Java boolean array and takes ownership of the local
				// reference that GetObjectField returns.
				return JavaArray<bool>.FromJniHandle (JNIEnv.GetObjectField (Handle, sampleHasSubsampleEncryptionTable_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleHasSubsampleEncryptionTable_jfieldId == IntPtr.Zero)
					sampleHasSubsampleEncryptionTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleHasSubsampleEncryptionTable", "[Z");
				IntPtr native_value = JavaArray<bool>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sampleHasSubsampleEncryptionTable_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the second boolean array field, handled the same way as the one above.
		/// </summary>
		static IntPtr sampleIsSyncFrameTable_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleIsSyncFrameTable']"
		[global::Android.Runtime.Register ("sampleIsSyncFrameTable")]
		public global::System.Collections.Generic.IList<bool> SampleIsSyncFrameTable {
			get {
				if (sampleIsSyncFrameTable_jfieldId == IntPtr.Zero)
					sampleIsSyncFrameTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleIsSyncFrameTable", "[Z");
				return JavaArray<bool>.FromJniHandle (JNIEnv.GetObjectField (Handle, sampleIsSyncFrameTable_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleIsSyncFrameTable_jfieldId == IntPtr.Zero)
					sampleIsSyncFrameTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleIsSyncFrameTable", "[Z");
				IntPtr native_value = JavaArray<bool>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sampleIsSyncFrameTable_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the int array field behind SampleSizeTable.
		/// </summary>
		static IntPtr sampleSizeTable_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/field[@name='sampleSizeTable']"
		[global::Android.Runtime.Register ("sampleSizeTable")]
		public global::System.Collections.Generic.IList<int> SampleSizeTable {
			get {
				if (sampleSizeTable_jfieldId == IntPtr.Zero)
					sampleSizeTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleSizeTable", "[I");
				return JavaArray<int>.FromJniHandle (JNIEnv.GetObjectField (Handle, sampleSizeTable_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sampleSizeTable_jfieldId == IntPtr.Zero)
					sampleSizeTable_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleSizeTable", "[I");
				IntPtr native_value = JavaArray<int>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sampleSizeTable_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Holds the Java class reference once FindClass has resolved it; every field and method
		/// lookup in this class goes through class_ref, which fills this handle.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass receives the handle by ref, so it can store the resolved class on the
				// first call and return it on later calls; the class name uses JNI slash form, not
				// dots.
				return JNIEnv.FindClass ("com/google/android/exoplayer/parser/mp4/TrackFragment", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// Tells the Java.Lang.Object base which Java class this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		/// <summary>
		/// Paired with ThresholdClass so the base can tell whether it is dealing with this exact
		/// managed type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (TrackFragment); }
		}
		
		/// <summary>
		/// Wraps an existing Java reference; transfer tells the base how to treat ownership of
		/// javaReference, and no Java constructor runs here.
		/// </summary>
		internal TrackFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		/// <summary>
		/// Cached method ID for fillEncryptionData, shared by every call.
		/// </summary>
		static IntPtr id_fillEncryptionData_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/method[@name='fillEncryptionData' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream']]"
		[global::Android.Runtime.Register ("fillEncryptionData", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)Z", "")]
		public unsafe bool FillEncryptionData (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			// The signature means one NonBlockingInputStream argument and a Java boolean result
			// ("Z"); it must match the Java method exactly.
			if (id_fillEncryptionData_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_fillEncryptionData_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "fillEncryptionData", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)Z");
			// The JValue passes the Java object behind the managed stream wrapper as the single
			// argument.
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_fillEncryptionData_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (p0));
			return __ret;
		}
		
		/// <summary>
		/// Cached method ID for getSamplePresentationTime.
		/// </summary>
		static IntPtr id_getSamplePresentationTime_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/method[@name='getSamplePresentationTime' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getSamplePresentationTime", "(I)J", "")]
		public unsafe long GetSamplePresentationTime (int p0)
		{
			// "(I)J" reads as one int parameter and a long result: passing 3 sends the Java int 3,
			// and the Java long that comes back is returned as a C# long.
			if (id_getSamplePresentationTime_I == IntPtr.Zero)
				id_getSamplePresentationTime_I = JNIEnv.GetMethodID (class_ref, "getSamplePresentationTime", "(I)J");
			long __ret = JNIEnv.CallLongMethod  (Handle, id_getSamplePresentationTime_I, new JValue (p0));
			return __ret;
		}
		
		/// <summary>
		/// Cached method ID for initEncryptionData, which takes one int and returns nothing
		/// ("(I)V").
		/// </summary>
		static IntPtr id_initEncryptionData_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/method[@name='initEncryptionData' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("initEncryptionData", "(I)V", "")]
		public unsafe void InitEncryptionData (int p0)
		{
			if (id_initEncryptionData_I == IntPtr.Zero)
				id_initEncryptionData_I = JNIEnv.GetMethodID (class_ref, "initEncryptionData", "(I)V");
			JNIEnv.CallVoidMethod  (Handle, id_initEncryptionData_I, new JValue (p0));
		}
		
		/// <summary>
		/// Cached method ID for initTables, also "(I)V".
		/// </summary>
		static IntPtr id_initTables_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/method[@name='initTables' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("initTables", "(I)V", "")]
		public unsafe void InitTables (int p0)
		{
			if (id_initTables_I == IntPtr.Zero)
				id_initTables_I = JNIEnv.GetMethodID (class_ref, "initTables", "(I)V");
			// The int argument is passed as it is; the managed side makes no range check.
			JNIEnv.CallVoidMethod  (Handle, id_initTables_I, new JValue (p0));
		}
		
		/// <summary>
		/// Cached method ID for the parameterless reset method, "()V".
		/// </summary>
		static IntPtr id_reset;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='TrackFragment']/method[@name='reset' and count(parameter)=0]"
		[global::Android.Runtime.Register ("reset", "()V", "")]
		public unsafe void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			// Called with no argument array because the signature takes none.
			JNIEnv.CallVoidMethod  (Handle, id_reset);
		}
		
	}
}
