/*
 * Exposes a Java EBML reader object to C# by forwarding every property and method call through JNI
 * to the Java instance behind Handle. Each member looks up its Java method ID on first use, keeps
 * it in a static field, and reuses it on later calls. Object arguments are turned into JNI local
 * references just for the call and deleted right after it. The byte-array ReadBytes also copies
 * the array into Java and back, so data written on the Java side reaches the caller's buffer. The
 * nested constants repeat EbmlReader's values as compile-time ints.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Webm
{
	/// <summary>
	/// <para>EBML reader implementation.</para>
	/// </summary>
	/// <java-name>
	/// com/google/android/exoplayer/parser/webm/DefaultEbmlReader
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/webm/DefaultEbmlReader", DoNotGenerateAcw=true)]
	internal sealed class DefaultEbmlReader : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReader {


		/// <summary>
		/// Holds the Java class handle once it has been found, shared by every instance; it stays
		/// zero until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// java_class_handle is passed by ref so the lookup result can be stored in it and
				// reused instead of searching for the class on every access.
				return JNIEnv.FindClass ("com/google/android/exoplayer/parser/webm/DefaultEbmlReader", ref java_class_handle);
			}
		}

		/// <summary>
		/// Returns this class's own Java class, so the base object works against DefaultEbmlReader
		/// rather than a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DefaultEbmlReader); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the reference or leaves it with the caller.
		/// </summary>
		internal DefaultEbmlReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Cached method ID for getBytesRead; zero means it has not been looked up yet.
		/// </summary>
		static IntPtr id_getBytesRead;
		public long BytesRead {
			[Register ("getBytesRead", "()J", "GetGetBytesReadHandler")]
			get {
				if (id_getBytesRead == IntPtr.Zero)
					id_getBytesRead = JNIEnv.GetMethodID (class_ref, "getBytesRead", "()J");
				// The count is fetched from Java on every access and is not cached on the C# side,
				// so two reads can differ if the Java reader advanced in between.
				return JNIEnv.CallLongMethod  (Handle, id_getBytesRead);
			}
		}


		static IntPtr id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		[Register ("read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)I", "")]
		public unsafe int Read (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			if (id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)I");
			// The stream wrapper becomes a local JNI reference only for this call, and it is freed
			// on the next lines so repeated reads don't pile up local references.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// The int result from Java is returned unchanged, with no mapping to the
			// InterfaceConsts values.
			int __ret = JNIEnv.CallIntMethod (Handle, id_read_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}


		static IntPtr id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI;
		[Register ("readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;[BI)V", "")]
		public unsafe void ReadBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, byte[] p1, int p2)
		{
			if (id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI == IntPtr.Zero)
				id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI = JNIEnv.GetMethodID (class_ref, "readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;[BI)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// A Java array is not shared with the managed array, so NewArray makes a Java-side
			// copy of p1 for the call to fill.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			// p2 is passed straight through as an int; no bounds check against p1's length is done
			// on the C# side.
			JNIEnv.CallVoidMethod (Handle, id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBI, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			// Only a non-null buffer gets its bytes copied back and its temporary Java array
			// freed; without CopyArray the caller's p1 would keep its old contents.
			if (p1 != null) {
				JNIEnv.CopyArray (native_p1, p1);
				JNIEnv.DeleteLocalRef (native_p1);
			}
			JNIEnv.DeleteLocalRef (native_p0);
		}


		static IntPtr id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I;
		[Register ("readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Ljava/nio/ByteBuffer;I)V", "")]
		public unsafe void ReadBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, global::Java.Nio.ByteBuffer p1, int p2)
		{
			if (id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I == IntPtr.Zero)
				id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I = JNIEnv.GetMethodID (class_ref, "readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Ljava/nio/ByteBuffer;I)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// A ByteBuffer is already a Java object, so only a reference is passed and whatever
			// Java writes into it is visible without any copy-back.
			IntPtr native_p1 = JNIEnv.ToLocalJniHandle (p1);
			JNIEnv.CallVoidMethod (Handle, id_readBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_I, new JValue (native_p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}


		static IntPtr id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		[Register ("readVarint", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)J", "")]
		public unsafe long ReadVarint (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			if (id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "readVarint", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)J");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// The varint comes back as a Java long and is returned as-is.
			long __ret = JNIEnv.CallLongMethod (Handle, id_readVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}


		static IntPtr id_reset;
		[Register ("reset", "()V", "")]
		public unsafe void Reset ()
		{
			if (id_reset == IntPtr.Zero)
				id_reset = JNIEnv.GetMethodID (class_ref, "reset", "()V");
			// Takes no arguments, so no references need creating or freeing around the call.
			JNIEnv.CallVoidMethod (Handle, id_reset);
		}


		static IntPtr id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I;
		[Register ("skipBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;I)V", "")]
		public unsafe void SkipBytes (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, int p1)
		{
			if (id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I == IntPtr.Zero)
				id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I = JNIEnv.GetMethodID (class_ref, "skipBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;I)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			// The skip count p1 goes over as a plain int; only the stream needs a temporary
			// reference.
			JNIEnv.CallVoidMethod (Handle, id_skipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_I, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}
		/// <java-name>
		/// com/google/android/exoplayer/parser/webm/DefaultEbmlReader$MasterElement
		/// </java-name>
		[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/webm/DefaultEbmlReader$MasterElement", DoNotGenerateAcw=true)]
		internal sealed class MasterElement : global::Java.Lang.Object {
			/// <summary>
			/// Wraps an existing Java MasterElement; no other members are exposed to C#.
			/// </summary>
			internal MasterElement (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{}
		}

		/// <summary>
		/// Compile-time copies of EbmlReader's constants, with the same values, so reading them
		/// makes no JNI call.
		/// </summary>
		public static class InterfaceConsts {
			/// <java-name>
			/// READ_RESULT_CONTINUE
			/// </java-name>
			[Register ("READ_RESULT_CONTINUE")]
			public const int ReadResultContinue = 0;

			/// <java-name>
			/// READ_RESULT_END_OF_STREAM
			/// </java-name>
			[Register ("READ_RESULT_END_OF_STREAM")]
			public const int ReadResultEndOfStream = 2;

			/// <java-name>
			/// READ_RESULT_NEED_MORE_DATA
			/// </java-name>
			[Register ("READ_RESULT_NEED_MORE_DATA")]
			public const int ReadResultNeedMoreData = 1;

			/// <java-name>
			/// TYPE_BINARY
			/// </java-name>
			[Register ("TYPE_BINARY")]
			public const int TypeBinary = 4;

			/// <java-name>
			/// TYPE_FLOAT
			/// </java-name>
			[Register ("TYPE_FLOAT")]
			public const int TypeFloat = 5;

			/// <java-name>
			/// TYPE_MASTER
			/// </java-name>
			[Register ("TYPE_MASTER")]
			public const int TypeMaster = 1;

			/// <java-name>
			/// TYPE_STRING
			/// </java-name>
			[Register ("TYPE_STRING")]
			public const int TypeString = 3;

			/// <java-name>
			/// TYPE_UNKNOWN
			/// </java-name>
			[Register ("TYPE_UNKNOWN")]
			public const int TypeUnknown = 0;

			/// <java-name>
			/// TYPE_UNSIGNED_INT
			/// </java-name>
			[Register ("TYPE_UNSIGNED_INT")]
			public const int TypeUnsignedInt = 2;



		}
	}
}
