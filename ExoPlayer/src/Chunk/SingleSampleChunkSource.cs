/*
 * Wraps a Java SingleSampleChunkSource object in a managed class that implements IChunkSource,
 * forwarding each member across JNI in both directions. Managed callers reach Java through the
 * public members, which look up a JNI method ID on first use, cache it, and invoke it on Handle.
 * Java reaches managed overrides through the static n_ methods, whose delegates the Get...Handler
 * methods build lazily; the runtime finds each handler by the connector name in the member's
 * Register attribute. Every outbound call first checks whether the runtime type is exactly this
 * class: if it is, the call dispatches virtually, and if not, it dispatches nonvirtually against
 * ThresholdClass so the Java implementation runs. List arguments become local Java references that
 * are deleted once the call returns.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Com.Google.Android.Exoplayer;
using Com.Google.Android.Exoplayer.Chunk;
using Com.Google.Android.Exoplayer.Upstream;
using Java.IO;

namespace Com.Google.Android.Exoplayer.Chunk {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/chunk/SingleSampleChunkSource", DoNotGenerateAcw=true)]
	public class SingleSampleChunkSource : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Chunk.IChunkSource {
		/// <summary>
		/// Cached JNI class reference, filled by FindClass on the first class_ref read and shared
		/// by all instances afterwards.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every method ID lookup and every nonvirtual call in this class resolves the Java class
		/// through this property, so the class is looked up at most once.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/chunk/SingleSampleChunkSource", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java class used as the target of nonvirtual calls when the instance is a managed
		/// subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each member compares GetType() with this value. Equality means no managed subclass sits
		/// in between, so a plain virtual JNI call cannot loop back into managed code.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (SingleSampleChunkSource); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists. transfer says whether this wrapper takes
		/// over the JNI reference or only borrows it.
		/// </summary>
		protected SingleSampleChunkSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Method ID of the five-argument Java constructor. It is resolved on the first direct
		/// construction and reused by later instances.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_JLcom_google_android_exoplayer_MediaFormat_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/constructor[@name='SingleSampleChunkSource' and count(parameter)=5 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSource'] and parameter[2][@type='com.google.android.exoplayer.upstream.DataSpec'] and parameter[3][@type='com.google.android.exoplayer.chunk.Format'] and parameter[4][@type='long'] and parameter[5][@type='com.google.android.exoplayer.MediaFormat']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;JLcom/google/android/exoplayer/MediaFormat;)V", "")]
		public unsafe SingleSampleChunkSource (global::Com.Google.Android.Exoplayer.Upstream.IDataSource p0, global::Com.Google.Android.Exoplayer.Upstream.DataSpec p1, global::Com.Google.Android.Exoplayer.Chunk.Format p2, long p3, global::Com.Google.Android.Exoplayer.MediaFormat p4)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already bound to this wrapper, so the
			// constructor creates no second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java instance of its own registered Java type. The object
			// is therefore created from GetType() and the JNI signature, not from this class's
			// cached constructor ID.
			if (GetType () != typeof (SingleSampleChunkSource)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;JLcom/google/android/exoplayer/MediaFormat;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4)),
						JniHandleOwnership.TransferLocalRef);
				// Creation runs in two steps. StartCreateInstance allocates the Java object and
				// SetHandle binds it to this wrapper; only then does FinishCreateInstance run the
				// Java constructor with the same five arguments, so the Java object is already
				// tied to its managed peer while it is constructed.
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;JLcom/google/android/exoplayer/MediaFormat;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
				return;
			}

			// Lazy lookup of the constructor ID. If two threads both see zero, each performs the
			// same lookup on the same class and stores the same kind of ID.
			if (id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_JLcom_google_android_exoplayer_MediaFormat_ == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_JLcom_google_android_exoplayer_MediaFormat_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;JLcom/google/android/exoplayer/MediaFormat;)V");
			// TransferLocalRef hands the local reference returned by StartCreateInstance to this
			// wrapper, which then owns it.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_JLcom_google_android_exoplayer_MediaFormat_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4)),
					JniHandleOwnership.TransferLocalRef);
			// Arguments go in the order the signature declares: data source, data spec, format,
			// the long value (J), then media format.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_JLcom_google_android_exoplayer_MediaFormat_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4));
		}

		/// <summary>
		/// Delegate created on first demand and reused for every Java-to-managed getError call.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this by the name given in Error's Register attribute and binds the
		/// returned delegate as the native implementation of getError.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Entry point from Java. native__this is only borrowed (DoNotTransfer) and mapped to its
		/// managed wrapper. The getter's result goes back as a new local JNI reference, the form a
		/// native method returns to Java.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Error);
		}
#pragma warning restore 0169

		static IntPtr id_getError;
		/// <summary>
		/// The returned wrapper takes ownership of the local reference from the call
		/// (TransferLocalRef), so no DeleteLocalRef follows.
		/// </summary>
		public virtual unsafe global::Java.IO.IOException Error {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='getError' and count(parameter)=0]"
			[Register ("getError", "()Ljava/io/IOException;", "GetGetErrorHandler")]
			get {
				// The ID is looked up on class_ref once and cached in id_getError for all later
				// reads.
				if (id_getError == IntPtr.Zero)
					id_getError = JNIEnv.GetMethodID (class_ref, "getError", "()Ljava/io/IOException;");

				// The subclass path looks up the ID on ThresholdClass on every call without
				// caching it. It calls the Java class's own getError, so a managed override that
				// calls the base getter does not re-enter itself through n_GetError.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (JNIEnv.CallObjectMethod (Handle, id_getError), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getError", "()Ljava/io/IOException;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getTrackInfo;
#pragma warning disable 0169
		static Delegate GetGetTrackInfoHandler ()
		{
			if (cb_getTrackInfo == null)
				cb_getTrackInfo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTrackInfo);
			return cb_getTrackInfo;
		}

		static IntPtr n_GetTrackInfo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// TrackInfo is returned to Java as a fresh local reference, mirroring n_GetError.
			return JNIEnv.ToLocalJniHandle (__this.TrackInfo);
		}
#pragma warning restore 0169

		static IntPtr id_getTrackInfo;
		/// <summary>
		/// Same pattern as Error: a cached ID for the exact type, an uncached nonvirtual lookup for
		/// subclasses, and a result wrapper that owns the returned local reference.
		/// </summary>
		public virtual unsafe global::Com.Google.Android.Exoplayer.TrackInfo TrackInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='getTrackInfo' and count(parameter)=0]"
			[Register ("getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfoHandler")]
			get {
				if (id_getTrackInfo == IntPtr.Zero)
					id_getTrackInfo = JNIEnv.GetMethodID (class_ref, "getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;");

				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.TrackInfo> (JNIEnv.CallObjectMethod (Handle, id_getTrackInfo), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.TrackInfo> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_continueBuffering_J;
#pragma warning disable 0169
		static Delegate GetContinueBuffering_JHandler ()
		{
			if (cb_continueBuffering_J == null)
				cb_continueBuffering_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_ContinueBuffering_J);
			return cb_continueBuffering_J;
		}

		/// <summary>
		/// The long p0 arrives from Java by value as a jlong, so only the receiver needs mapping
		/// before the managed call.
		/// </summary>
		static void n_ContinueBuffering_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ContinueBuffering (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for continueBuffering(J)V. In JNI signatures J marks a long parameter and V a
		/// void return.
		/// </summary>
		static IntPtr id_continueBuffering_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='continueBuffering' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("continueBuffering", "(J)V", "GetContinueBuffering_JHandler")]
		public virtual unsafe void ContinueBuffering (long p0)
		{
			if (id_continueBuffering_J == IntPtr.Zero)
				id_continueBuffering_J = JNIEnv.GetMethodID (class_ref, "continueBuffering", "(J)V");

			// For example, with p0 = 5000 an exact SingleSampleChunkSource calls
			// continueBuffering(5000) virtually, while a subclass instance calls the Java class's
			// implementation with the same 5000.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_continueBuffering_J, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "continueBuffering", "(J)V"), new JValue (p0));
		}

		static Delegate cb_disable_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetDisable_Ljava_util_List_Handler ()
		{
			if (cb_disable_Ljava_util_List_ == null)
				cb_disable_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Disable_Ljava_util_List_);
			return cb_disable_Ljava_util_List_;
		}

		/// <summary>
		/// The Java list is wrapped as a JavaList without taking ownership, so the caller's
		/// reference stays valid after Disable returns.
		/// </summary>
		static void n_Disable_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk> p0 = global::Android.Runtime.JavaList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Disable (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java signature only says java.util.List; the MediaChunk element type is known on the
		/// managed side alone.
		/// </summary>
		static IntPtr id_disable_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='disable' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.google.android.exoplayer.chunk.MediaChunk&gt;']]"
		[Register ("disable", "(Ljava/util/List;)V", "GetDisable_Ljava_util_List_Handler")]
		public virtual unsafe void Disable (global::System.Collections.Generic.IList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk> p0)
		{
			if (id_disable_Ljava_util_List_ == IntPtr.Zero)
				id_disable_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "disable", "(Ljava/util/List;)V");
			// The managed list is turned into a local Java list reference before dispatch. This
			// method owns that reference.
			IntPtr native_p0 = JavaList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk>.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_disable_Ljava_util_List_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disable", "(Ljava/util/List;)V"), new JValue (native_p0));
			// Deleted after either dispatch path, so repeated calls from a long-lived native frame
			// do not pile up local references.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_enable;
#pragma warning disable 0169
		static Delegate GetEnableHandler ()
		{
			if (cb_enable == null)
				cb_enable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Enable);
			return cb_enable;
		}

		/// <summary>
		/// enable takes no arguments, so the bridge maps only the receiver before calling the
		/// managed Enable.
		/// </summary>
		static void n_Enable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enable ();
		}
#pragma warning restore 0169

		static IntPtr id_enable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='enable' and count(parameter)=0]"
		[Register ("enable", "()V", "GetEnableHandler")]
		public virtual unsafe void Enable ()
		{
			if (id_enable == IntPtr.Zero)
				id_enable = JNIEnv.GetMethodID (class_ref, "enable", "()V");

			// No arguments to marshal. Only the exact-type check picks between virtual and
			// nonvirtual dispatch.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_enable);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enable", "()V"));
		}

		static Delegate cb_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_;
#pragma warning disable 0169
		static Delegate GetGetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_Handler ()
		{
			if (cb_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ == null)
				cb_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, long, long, IntPtr>) n_GetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_);
			return cb_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_;
		}

		/// <summary>
		/// Four Java arguments arrive here: a list handle, two longs, and a holder handle. The
		/// longs pass through unchanged in the order p1, p2.
		/// </summary>
		static void n_GetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, long p2, IntPtr native_p3)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk> p0 = global::Android.Runtime.JavaList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			// p3 wraps the very Java holder the caller passed and does not take its reference, so
			// calls made on it inside GetChunkOperation act on that Java object.
			global::Com.Google.Android.Exoplayer.Chunk.ChunkOperationHolder p3 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.ChunkOperationHolder> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.GetChunkOperation (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature (Ljava/util/List;JJL...ChunkOperationHolder;)V means a list, two longs, a
		/// holder, and a void return.
		/// </summary>
		static IntPtr id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='getChunkOperation' and count(parameter)=4 and parameter[1][@type='java.util.List&lt;com.google.android.exoplayer.chunk.MediaChunk&gt;'] and parameter[2][@type='long'] and parameter[3][@type='long'] and parameter[4][@type='com.google.android.exoplayer.chunk.ChunkOperationHolder']]"
		[Register ("getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V", "GetGetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_Handler")]
		public virtual unsafe void GetChunkOperation (global::System.Collections.Generic.IList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk> p0, long p1, long p2, global::Com.Google.Android.Exoplayer.Chunk.ChunkOperationHolder p3)
		{
			if (id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ == IntPtr.Zero)
				id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ = JNIEnv.GetMethodID (class_ref, "getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V");
			// Only the list needs a temporary local reference. p3 already wraps a Java object and
			// goes into a JValue directly.
			IntPtr native_p0 = JavaList<global::Com.Google.Android.Exoplayer.Chunk.MediaChunk>.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V"), new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
			// Released after the call on both paths, pairing with the conversion above.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_;
#pragma warning disable 0169
		static Delegate GetGetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_Handler ()
		{
			if (cb_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ == null)
				cb_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_GetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_);
			return cb_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_;
		}

		/// <summary>
		/// The MediaFormat argument is borrowed from Java and wrapped before the managed call,
		/// without taking ownership.
		/// </summary>
		static void n_GetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.MediaFormat p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.MediaFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetMaxVideoDimensions (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Nothing is returned on either side. p0 goes into a JValue built from its existing
		/// wrapper, so there is no local reference to release.
		/// </summary>
		static IntPtr id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='getMaxVideoDimensions' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.MediaFormat']]"
		[Register ("getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V", "GetGetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_Handler")]
		public virtual unsafe void GetMaxVideoDimensions (global::Com.Google.Android.Exoplayer.MediaFormat p0)
		{
			if (id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ == IntPtr.Zero)
				id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ = JNIEnv.GetMethodID (class_ref, "getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V");

			// Same exact-type check. A subclass reaches the Java implementation through an ID
			// looked up on ThresholdClass for each call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V"), new JValue (p0));
		}

		static Delegate cb_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_;
#pragma warning disable 0169
		static Delegate GetOnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_Handler ()
		{
			if (cb_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ == null)
				cb_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_);
			return cb_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_;
		}

		/// <summary>
		/// The chunk and the exception both arrive as borrowed references. Neither wrapper takes
		/// ownership, so they remain the caller's to manage.
		/// </summary>
		static void n_OnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.SingleSampleChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Chunk.Chunk p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.Chunk> (native_p0, JniHandleOwnership.DoNotTransfer);
			// p1 is a wrapper around a java.lang.Exception object, not a managed System.Exception;
			// nothing is thrown, it is only passed along.
			global::Java.Lang.Exception p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnChunkLoadError (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached ID for onChunkLoadError, which takes a Chunk and a java.lang.Exception and
		/// returns void.
		/// </summary>
		static IntPtr id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='SingleSampleChunkSource']/method[@name='onChunkLoadError' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.chunk.Chunk'] and parameter[2][@type='java.lang.Exception']]"
		[Register ("onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V", "GetOnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_Handler")]
		public virtual unsafe void OnChunkLoadError (global::Com.Google.Android.Exoplayer.Chunk.Chunk p0, global::Java.Lang.Exception p1)
		{
			if (id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ == IntPtr.Zero)
				id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V");

			// Both arguments are already Java object wrappers, so they go straight into JValue.
			// Unlike the list-taking members, there are no temporary references to delete
			// afterwards.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V"), new JValue (p0), new JValue (p1));
		}

	}
}
