/*
 * Binds a Java chunk class to .NET: a managed object holds a JNI handle to the Java instance, and
 * every member forwards to that instance. Each member looks up its JNI method ID on first use and
 * caches it in a static field, so later calls skip the lookup. The constructors either create an
 * instance of the exact Java class or, when a managed subclass is being built, create it from the
 * subclass type and the signature string. The getters, Prepare, Read, SampleAvailable and the seek
 * methods all act through Handle, so they assume construction has already bound a Java object.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Chunk {
	/// <summary>
	///<para>A <see cref="Com.Google.Android.Exoplayer.Chunk.MediaChunk" /> that uses an <see cref="Com.Google.Android.Exoplayer.Parser.IExtractor" /> to parse sample data.
	///  </para>
	/// </summary>
	/// <java-name>
	/// com/google/android/exoplayer/chunk/Mp4MediaChunk
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/chunk/Mp4MediaChunk", DoNotGenerateAcw=true)]
	public sealed class Mp4MediaChunk : global::Com.Google.Android.Exoplayer.Chunk.MediaChunk {
		/// <summary>
		/// Cached class reference, filled in by FindClass the first time class_ref is read and
		/// shared by every instance; `new` hides the base class's field of the same name.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Each static IntPtr below is a JNI method ID, zero until its member first runs; the name
		/// encodes the Java signature so that the two constructor overloads get separate slots.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_Ljava_util_Map_ZJ;
		static IntPtr id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_ZJ;
		static IntPtr id_getMediaFormat;
		static IntPtr id_getPsshInfo;
		static IntPtr id_prepare;
		static IntPtr id_read_Lcom_google_android_exoplayer_SampleHolder_;
		static IntPtr id_sampleAvailable;
		static IntPtr id_seekTo_JZ;
		static IntPtr id_seekToStart;

		internal static new IntPtr class_ref {
			get {
				// FindClass returns the cached reference once java_class_handle is set; otherwise
				// it resolves the class by its JNI name and stores it through the ref argument.
				return global::Android.Runtime.JNIEnv.FindClass ("com/google/android/exoplayer/chunk/Mp4MediaChunk", ref java_class_handle);
			}
		}

		/// <summary>
		/// Gives the base binding this class's Java class and managed type so that it can compare
		/// them with a runtime instance and tell an exact instance from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass  {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Mp4MediaChunk); }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new object; transfer decides whether
		/// the wrapper takes over that reference or leaves it with the caller.
		/// </summary>
		internal Mp4MediaChunk (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
				: base (javaReference, transfer)
		{}
	
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/constructor[@name='Mp4MediaChunk' and count(parameter)=11 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSource'] and parameter[2][@type='com.google.android.exoplayer.upstream.DataSpec'] and parameter[3][@type='com.google.android.exoplayer.chunk.Format'] and parameter[4][@type='int'] and parameter[5][@type='long'] and parameter[6][@type='long'] and parameter[7][@type='int'] and parameter[8][@type='com.google.android.exoplayer.parser.Extractor'] and parameter[9][@type='java.util.Map&lt;java.util.UUID, byte[]&gt;'] and parameter[10][@type='boolean'] and parameter[11][@type='long']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;Ljava/util/Map;ZJ)V", "")]
		public unsafe Mp4MediaChunk (global::Com.Google.Android.Exoplayer.Upstream.IDataSource p0, global::Com.Google.Android.Exoplayer.Upstream.DataSpec p1, global::Com.Google.Android.Exoplayer.Chunk.Format p2, int p3, long p4, long p5, int p6, global::Com.Google.Android.Exoplayer.Parser.IExtractor p7, global::System.Collections.Generic.IDictionary<global::Java.Util.UUID, byte[]> p8, bool p9, long p10)
			: base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Full JNI signature, used only on the subclass path below, where no cached method ID
			// applies.
			const string __id = "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;Ljava/util/Map;ZJ)V";
			// A nonzero Handle means a Java object is already bound, so a second one must not be
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The managed dictionary is turned into a Java map local reference because JValue can
			// only carry a handle; the finally below deletes it even if creation throws.
			IntPtr native_p8 = global::Android.Runtime.JavaDictionary<global::Java.Util.UUID, byte[]>.ToLocalJniHandle (p8);
			try {
				// Eleven slots, one per Java parameter; the order must match the signature
				// exactly, since JNI reads arguments by position and a mismatch corrupts the call.
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [11];
				__args [0] = new global::Android.Runtime.JValue (p0);
				__args [1] = new global::Android.Runtime.JValue (p1);
				__args [2] = new global::Android.Runtime.JValue (p2);
				__args [3] = new global::Android.Runtime.JValue (p3);
				__args [4] = new global::Android.Runtime.JValue (p4);
				__args [5] = new global::Android.Runtime.JValue (p5);
				__args [6] = new global::Android.Runtime.JValue (p6);
				__args [7] = new global::Android.Runtime.JValue (p7);
				// The converted map handle is passed here, not the managed dictionary itself.
				__args [8] = new global::Android.Runtime.JValue (native_p8);
				__args [9] = new global::Android.Runtime.JValue (p9);
				__args [10] = new global::Android.Runtime.JValue (p10);
				// For a managed subclass, the instance is created from the runtime type and
				// signature rather than the cached class_ref, so that the Java object is of the
				// subclass's type.
				if (GetType () != typeof (Mp4MediaChunk)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, __args),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle,
							__id, __args);
					return;
				}

				// The constructor ID is looked up once on this path and reused by later
				// constructions.
				if (id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_Ljava_util_Map_ZJ == IntPtr.Zero)
					id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_Ljava_util_Map_ZJ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;Ljava/util/Map;ZJ)V");
				// SetHandle takes ownership of the new local reference before FinishCreateInstance
				// runs the Java constructor with the same arguments, so Handle is valid while the
				// constructor runs.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_Ljava_util_Map_ZJ, __args),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_Ljava_util_Map_ZJ, __args);
			} finally {
				// The map's local reference is only needed for the duration of the constructor
				// call, and deleting it keeps local references from piling up.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p8);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/constructor[@name='Mp4MediaChunk' and count(parameter)=10 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSource'] and parameter[2][@type='com.google.android.exoplayer.upstream.DataSpec'] and parameter[3][@type='com.google.android.exoplayer.chunk.Format'] and parameter[4][@type='int'] and parameter[5][@type='long'] and parameter[6][@type='long'] and parameter[7][@type='int'] and parameter[8][@type='com.google.android.exoplayer.parser.Extractor'] and parameter[9][@type='boolean'] and parameter[10][@type='long']]"
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;ZJ)V", "")]
		public unsafe Mp4MediaChunk (global::Com.Google.Android.Exoplayer.Upstream.IDataSource p0, global::Com.Google.Android.Exoplayer.Upstream.DataSpec p1, global::Com.Google.Android.Exoplayer.Chunk.Format p2, int p3, long p4, long p5, int p6, global::Com.Google.Android.Exoplayer.Parser.IExtractor p7, bool p8, long p9)
			: base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same flow as the overload above, but with no map argument, so there is no temporary
			// reference to release.
			const string __id = "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;ZJ)V";
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Ten slots, in signature order: data source, spec, format, int, two longs, int,
				// extractor, boolean, long.
				global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [10];
				__args [0] = new global::Android.Runtime.JValue (p0);
				__args [1] = new global::Android.Runtime.JValue (p1);
				__args [2] = new global::Android.Runtime.JValue (p2);
				__args [3] = new global::Android.Runtime.JValue (p3);
				__args [4] = new global::Android.Runtime.JValue (p4);
				__args [5] = new global::Android.Runtime.JValue (p5);
				__args [6] = new global::Android.Runtime.JValue (p6);
				__args [7] = new global::Android.Runtime.JValue (p7);
				// In this overload p8 is the boolean and p9 the trailing long, shifted by one
				// because the map is absent.
				__args [8] = new global::Android.Runtime.JValue (p8);
				__args [9] = new global::Android.Runtime.JValue (p9);
				// The subclass check mirrors the other constructor: the runtime type and signature
				// are used instead of the cached ID.
				if (GetType () != typeof (Mp4MediaChunk)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id, __args),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle,
							__id, __args);
					return;
				}

				// The cached ID is separate from the eleven-argument overload's, because the two
				// signatures differ.
				if (id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_ZJ == IntPtr.Zero)
					id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_ZJ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;IJJILcom/google/android/exoplayer/parser/Extractor;ZJ)V");
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_ZJ, __args),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_IJJILcom_google_android_exoplayer_parser_Extractor_ZJ, __args);
			} finally {
			}
		}

		public override global::Com.Google.Android.Exoplayer.MediaFormat MediaFormat {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='getMediaFormat' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getMediaFormat", "()Lcom/google/android/exoplayer/MediaFormat;", "GetGetMediaFormatHandler")]
			get {
				// The method ID is resolved on first access; every read of the property still
				// makes a fresh JNI call, and the value is not cached.
				if (id_getMediaFormat == IntPtr.Zero)
					id_getMediaFormat = JNIEnv.GetMethodID (class_ref, "getMediaFormat", "()Lcom/google/android/exoplayer/MediaFormat;");
				// GetObject wraps the returned reference and, with TransferLocalRef, takes
				// ownership of it; a null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.MediaFormat> (JNIEnv.CallObjectMethod  (Handle, id_getMediaFormat), JniHandleOwnership.TransferLocalRef);
			}
		}

		public override global::System.Collections.Generic.IDictionary<global::Java.Util.UUID, byte[]> PsshInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='getPsshInfo' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getPsshInfo", "()Ljava/util/Map;", "GetGetPsshInfoHandler")]
			get {
				// As with MediaFormat, each access calls back into Java rather than reusing an
				// earlier map.
				if (id_getPsshInfo == IntPtr.Zero)
					id_getPsshInfo = JNIEnv.GetMethodID (class_ref, "getPsshInfo", "()Ljava/util/Map;");
				// FromJniHandle wraps the returned Java map in a dictionary view that owns the
				// local reference.
				return global::Android.Runtime.JavaDictionary<global::Java.Util.UUID, byte[]>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getPsshInfo), JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='prepare' and count(parameter)=0]"
		[global::Android.Runtime.Register ("prepare", "()Z", "")]
		public override unsafe bool Prepare ()
		{
			if (id_prepare == IntPtr.Zero)
				id_prepare = JNIEnv.GetMethodID (class_ref, "prepare", "()Z");
			// The Java boolean result is passed back unchanged.
			return JNIEnv.CallBooleanMethod  (Handle, id_prepare);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='read' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.SampleHolder']]"
		[global::Android.Runtime.Register ("read", "(Lcom/google/android/exoplayer/SampleHolder;)Z", "")]
		public override unsafe bool Read (global::Com.Google.Android.Exoplayer.SampleHolder p0)
		{
			// The ID is keyed to the SampleHolder signature, so it resolves only the overload that
			// takes one holder.
			if (id_read_Lcom_google_android_exoplayer_SampleHolder_ == IntPtr.Zero)
				id_read_Lcom_google_android_exoplayer_SampleHolder_ = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/google/android/exoplayer/SampleHolder;)Z");
			// A single argument slot holds the holder's JNI reference for the call.
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [1];
			__args [0] = new global::Android.Runtime.JValue (p0);
			try {
				// The result is whatever the Java read returns for the given holder.
				return JNIEnv.CallBooleanMethod  (Handle, id_read_Lcom_google_android_exoplayer_SampleHolder_, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='sampleAvailable' and count(parameter)=0]"
		[global::Android.Runtime.Register ("sampleAvailable", "()Z", "")]
		public override unsafe bool SampleAvailable ()
		{
			// Caches the ID for the no-argument query.
			if (id_sampleAvailable == IntPtr.Zero)
				id_sampleAvailable = JNIEnv.GetMethodID (class_ref, "sampleAvailable", "()Z");
			// The answer comes from the Java object at call time, so it can change between calls
			// as data arrives.
			return JNIEnv.CallBooleanMethod  (Handle, id_sampleAvailable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='seekTo' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("seekTo", "(JZ)Z", "")]
		public override unsafe bool SeekTo (long p0, bool p1)
		{
			// The signature (JZ)Z means a long, then a boolean, returning a boolean.
			if (id_seekTo_JZ == IntPtr.Zero)
				id_seekTo_JZ = JNIEnv.GetMethodID (class_ref, "seekTo", "(JZ)Z");
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			// The slots follow that order: p0 is the long position and p1 the boolean flag.
			__args [0] = new global::Android.Runtime.JValue (p0);
			__args [1] = new global::Android.Runtime.JValue (p1);
			return JNIEnv.CallBooleanMethod  (Handle, id_seekTo_JZ, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Mp4MediaChunk']/method[@name='seekToStart' and count(parameter)=0]"
		[global::Android.Runtime.Register ("seekToStart", "()V", "")]
		public override unsafe void SeekToStart ()
		{
			// Caches the ID of the void, no-argument seek.
			if (id_seekToStart == IntPtr.Zero)
				id_seekToStart = JNIEnv.GetMethodID (class_ref, "seekToStart", "()V");
			// There is no return value, so the call is made purely for its effect on the Java
			// object.
			JNIEnv.CallVoidMethod  (Handle, id_seekToStart);
		}

	}
}
