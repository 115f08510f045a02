/*
 * Wraps a Java chunk source built from several chunk sources and exposes its constructors,
 * properties and methods to C# through JNI. Each managed member looks up a Java method ID once,
 * caches it in a static field, and calls the Java peer held in Handle. In the other direction,
 * each n_ method is a static entry point that Java reaches through the delegate built by its
 * Get...Handler. It recovers the managed peer from the raw this pointer and calls the matching
 * virtual member, so C# overrides take effect. Managed lists and arrays become local JNI
 * references for the call and are released afterwards.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Google.Android.Exoplayer;
using Java.Lang;

namespace Com.Google.Android.Exoplayer.Chunk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']"
	[Register ("com/google/android/exoplayer/chunk/MultiTrackChunkSource", DoNotGenerateAcw=true)]
	public class MultiTrackChunkSource : Java.Lang.Object, IExoPlayerExoPlayerComponent, IChunkSource
	{
		/// <summary>
		/// Mirrors the Java constant MSG_SELECT_TRACK; the Register attribute ties the field to
		/// that Java name, and as a C# const the value 1 is copied into every caller at compile
		/// time.
		/// </summary>
		[Register ("MSG_SELECT_TRACK")]
		public const int MsgSelectTrack = 1;

		/// <summary>
		/// Cached JNI reference to the Java class, filled in by the first read of class_ref;
		/// FindClass takes it by ref so later reads reuse it instead of searching again.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/chunk/MultiTrackChunkSource", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType drive dispatch in every member below: a call is virtual
		/// only when GetType() equals ThresholdType, otherwise it goes nonvirtually to the
		/// implementation held by ThresholdClass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (MultiTrackChunkSource); }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected MultiTrackChunkSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Constructor method ID for the list overload, looked up on first use and reused only on
		/// the path that builds exactly this type.
		/// </summary>
		static IntPtr id_ctor_Ljava_util_List_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/constructor[@name='MultiTrackChunkSource' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.google.android.exoplayer.chunk.ChunkSource&gt;']]"
		[Register (".ctor", "(Ljava/util/List;)V", "")]
		public MultiTrackChunkSource (IList<IChunkSource> p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java peer already exists, for instance when construction
			// began on the Java side, so no second Java object may be made.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed list into a local JNI reference to a Java list; both branches
			// below release it once the Java constructor has run.
			IntPtr native_p0 = global::Android.Runtime.JavaList<IChunkSource>.ToLocalJniHandle (p0);
			// For a managed subclass the Java object must be of the subclass's own Java peer type,
			// so creation goes by GetType() and the signature rather than by the cached
			// constructor ID of this class.
			if (GetType () != typeof (MultiTrackChunkSource)) {
				SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Ljava/util/List;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				// StartCreateInstance allocates the Java object and SetHandle binds it to this
				// wrapper before FinishCreateInstance runs the Java constructor, so a callback
				// made during construction already finds the managed peer.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle,
						"(Ljava/util/List;)V", new JValue (native_p0));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// The cached ID is used only when the exact type is built, since it belongs to this
			// class's Java constructor.
			if (id_ctor_Ljava_util_List_ == IntPtr.Zero)
				id_ctor_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/util/List;)V");
			SetHandle (
				global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_util_List_, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_util_List_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Constructor method ID for the array overload, cached the same way as the list
		/// overload's.
		/// </summary>
		static IntPtr id_ctor_arrayLcom_google_android_exoplayer_chunk_ChunkSource_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/constructor[@name='MultiTrackChunkSource' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.chunk.ChunkSource...']]"
		[Register (".ctor", "([Lcom/google/android/exoplayer/chunk/ChunkSource;)V", "")]
		public MultiTrackChunkSource (params IChunkSource[] p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Builds a Java ChunkSource array of the given sources' peers; three sources passed as
			// params give a three-element Java array.
			IntPtr native_p0 = JNIEnv.NewArray<IChunkSource> (p0);
			if (GetType () != typeof (MultiTrackChunkSource)) {
				SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "([Lcom/google/android/exoplayer/chunk/ChunkSource;)V", new JValue (native_p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle,
						"([Lcom/google/android/exoplayer/chunk/ChunkSource;)V", new JValue (native_p0));
				// After construction the Java array's elements are copied back into p0, so any
				// change the Java constructor made to the array shows in the caller's array; the
				// copy-back and the release happen only for a non-null p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				return;
			}

			if (id_ctor_arrayLcom_google_android_exoplayer_chunk_ChunkSource_ == IntPtr.Zero)
				id_ctor_arrayLcom_google_android_exoplayer_chunk_ChunkSource_ = JNIEnv.GetMethodID (class_ref, "<init>", "([Lcom/google/android/exoplayer/chunk/ChunkSource;)V");
			SetHandle (
				global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_arrayLcom_google_android_exoplayer_chunk_ChunkSource_, new JValue (native_p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_arrayLcom_google_android_exoplayer_chunk_ChunkSource_, new JValue (native_p0));
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Delegate for getError, created once and held in this static field, so the same instance
		/// is returned to every later request for the handler.
		/// </summary>
		static Delegate cb_getError;
		#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute on Error's getter; it has no C# caller
		/// and returns the cached delegate, creating it on the first call.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Runs when Java calls getError on this object: wraps the raw this pointer without taking
		/// its reference, reads the virtual Error property and returns a new local reference for
		/// Java to own.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Error);
		}
		#pragma warning restore 0169

		static IntPtr id_getError;
		/// <summary>
		/// Returns the result of the Java getError as a managed IOException wrapper;
		/// TransferLocalRef gives the wrapper ownership of the local reference from the call, so
		/// the caller has nothing to release.
		/// </summary>
		public virtual unsafe global::Java.IO.IOException Error {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='getError' and count(parameter)=0]"
			[Register ("getError", "()Ljava/io/IOException;", "GetGetErrorHandler")]
			get {
				if (id_getError == IntPtr.Zero)
					id_getError = JNIEnv.GetMethodID (class_ref, "getError", "()Ljava/io/IOException;");
				// For a C# subclass that overrides Error and calls base.Error, a virtual Java call
				// would route back through n_GetError into the override again; the nonvirtual call
				// reaches this class's Java code and ends that loop.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (JNIEnv.CallObjectMethod  (Handle, id_getError), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Java.IO.IOException> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getError", "()Ljava/io/IOException;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same pattern as cb_getError, for the int-valued getTrackCount.
		/// </summary>
		static Delegate cb_getTrackCount;
		#pragma warning disable 0169
		static Delegate GetGetTrackCountHandler ()
		{
			if (cb_getTrackCount == null)
				cb_getTrackCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTrackCount);
			return cb_getTrackCount;
		}

		/// <summary>
		/// The int is returned to Java as is; a primitive needs no reference handling, unlike the
		/// object results of Error and TrackInfo.
		/// </summary>
		static int n_GetTrackCount (IntPtr jnienv, IntPtr native__this)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TrackCount;
		}
		#pragma warning restore 0169

		static IntPtr id_getTrackCount;
		public virtual unsafe int TrackCount {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='getTrackCount' and count(parameter)=0]"
			[Register ("getTrackCount", "()I", "GetGetTrackCountHandler")]
			get {
				if (id_getTrackCount == IntPtr.Zero)
					id_getTrackCount = JNIEnv.GetMethodID (class_ref, "getTrackCount", "()I");
				// The nonvirtual branch looks up the method ID on every read, since it is taken
				// from ThresholdClass and is not stored in id_getTrackCount.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTrackCount);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTrackCount", "()I"));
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

		/// <summary>
		/// Converts the TrackInfo returned by the managed property into a local reference that Java
		/// takes over.
		/// </summary>
		static IntPtr n_GetTrackInfo (IntPtr jnienv, IntPtr native__this)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.TrackInfo);
		}
		#pragma warning restore 0169

		static IntPtr id_getTrackInfo;
		/// <summary>
		/// Wraps the Java getTrackInfo result as a TrackInfo, owning the local reference the call
		/// produced.
		/// </summary>
		public virtual unsafe TrackInfo TrackInfo {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='getTrackInfo' and count(parameter)=0]"
			[Register ("getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfoHandler")]
			get {
				if (id_getTrackInfo == IntPtr.Zero)
					id_getTrackInfo = JNIEnv.GetMethodID (class_ref, "getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<TrackInfo> (JNIEnv.CallObjectMethod  (Handle, id_getTrackInfo), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<TrackInfo> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;")), JniHandleOwnership.TransferLocalRef);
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
		/// The long arrives from Java as a plain value and is forwarded unchanged to the virtual
		/// ContinueBuffering.
		/// </summary>
		static void n_ContinueBuffering_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ContinueBuffering (p0);
		}
		#pragma warning restore 0169

		/// <summary>
		/// Caches the ID of continueBuffering; the long argument crosses as a Java long (signature
		/// J) inside a JValue, with no conversion.
		/// </summary>
		static IntPtr id_continueBuffering_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='continueBuffering' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("continueBuffering", "(J)V", "GetContinueBuffering_JHandler")]
		public virtual unsafe void ContinueBuffering (long p0)
		{
			if (id_continueBuffering_J == IntPtr.Zero)
				id_continueBuffering_J = JNIEnv.GetMethodID (class_ref, "continueBuffering", "(J)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_continueBuffering_J, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "continueBuffering", "(J)V"), new JValue (p0));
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
		/// Wraps the incoming Java list as an IList view with DoNotTransfer, since that reference
		/// stays with the Java caller for the length of the call.
		/// </summary>
		static void n_Disable_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IList<MediaChunk> p0 = global::Android.Runtime.JavaList<MediaChunk>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Disable (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_disable_Ljava_util_List_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='disable' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.google.android.exoplayer.chunk.MediaChunk&gt;']]"
		[Register ("disable", "(Ljava/util/List;)V", "GetDisable_Ljava_util_List_Handler")]
		public virtual unsafe void Disable (IList<MediaChunk> p0)
		{
			if (id_disable_Ljava_util_List_ == IntPtr.Zero)
				id_disable_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "disable", "(Ljava/util/List;)V");
			// The list becomes a local JNI reference for the call and is deleted after either
			// branch; two MediaChunk wrappers reach Java as a two-element java.util.List.
			IntPtr native_p0 = global::Android.Runtime.JavaList<MediaChunk>.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_disable_Ljava_util_List_, new JValue (native_p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "disable", "(Ljava/util/List;)V"), new JValue (native_p0));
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
		/// Forwards a Java call to enable into the virtual Enable, so a C# override runs.
		/// </summary>
		static void n_Enable (IntPtr jnienv, IntPtr native__this)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Enable ();
		}
		#pragma warning restore 0169

		static IntPtr id_enable;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='enable' and count(parameter)=0]"
		[Register ("enable", "()V", "GetEnableHandler")]
		public virtual unsafe void Enable ()
		{
			// enable takes no arguments, so the call carries only the object handle and the method
			// ID.
			if (id_enable == IntPtr.Zero)
				id_enable = JNIEnv.GetMethodID (class_ref, "enable", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_enable);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enable", "()V"));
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
		/// Rebuilds the four arguments in signature order (list, long, long, holder): the list and
		/// holder are wrapped without taking ownership, and the two longs arrive as plain values.
		/// </summary>
		static void n_GetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, long p2, IntPtr native_p3)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IList<MediaChunk> p0 = global::Android.Runtime.JavaList<MediaChunk>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			ChunkOperationHolder p3 = global::Java.Lang.Object.GetObject<ChunkOperationHolder> (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.GetChunkOperation (p0, p1, p2, p3);
		}
		#pragma warning restore 0169

		static IntPtr id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='getChunkOperation' and count(parameter)=4 and parameter[1][@type='java.util.List&lt;com.google.android.exoplayer.chunk.MediaChunk&gt;'] and parameter[2][@type='long'] and parameter[3][@type='long'] and parameter[4][@type='com.google.android.exoplayer.chunk.ChunkOperationHolder']]"
		[Register ("getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V", "GetGetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_Handler")]
		public virtual unsafe void GetChunkOperation (IList<MediaChunk> p0, long p1, long p2, ChunkOperationHolder p3)
		{
			if (id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ == IntPtr.Zero)
				id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_ = JNIEnv.GetMethodID (class_ref, "getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V");
			// Only p0 is turned into a new local reference and released; p3 is passed as the Java
			// object already behind the holder wrapper, so fields the Java method sets on it are
			// seen through p3 once the call returns.
			IntPtr native_p0 = global::Android.Runtime.JavaList<MediaChunk>.ToLocalJniHandle (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_getChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V"), new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3));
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
		/// The format is wrapped without taking ownership, because the Java caller keeps its
		/// reference.
		/// </summary>
		static void n_GetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			MediaFormat p0 = global::Java.Lang.Object.GetObject<MediaFormat> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GetMaxVideoDimensions (p0);
		}
		#pragma warning restore 0169

		static IntPtr id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='getMaxVideoDimensions' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.MediaFormat']]"
		[Register ("getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V", "GetGetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_Handler")]
		public virtual unsafe void GetMaxVideoDimensions (MediaFormat p0)
		{
			if (id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ == IntPtr.Zero)
				id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_ = JNIEnv.GetMethodID (class_ref, "getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V");
			// The method returns nothing and passes the format object itself, so any effect of the
			// call shows in the Java object behind p0.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_getMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V"), new JValue (p0));
		}

		static Delegate cb_handleMessage_ILjava_lang_Object_;
		#pragma warning disable 0169
		static Delegate GetHandleMessage_ILjava_lang_Object_Handler ()
		{
			if (cb_handleMessage_ILjava_lang_Object_ == null)
				cb_handleMessage_ILjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_HandleMessage_ILjava_lang_Object_);
			return cb_handleMessage_ILjava_lang_Object_;
		}

		/// <summary>
		/// p0 arrives as a plain int; p1 is looked up as Java.Lang.Object, the declared type of the
		/// Java parameter, without taking ownership.
		/// </summary>
		static void n_HandleMessage_ILjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.HandleMessage (p0, p1);
		}
		#pragma warning restore 0169

		static IntPtr id_handleMessage_ILjava_lang_Object_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='handleMessage' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.Object']]"
		[Register ("handleMessage", "(ILjava/lang/Object;)V", "GetHandleMessage_ILjava_lang_Object_Handler")]
		public virtual unsafe void HandleMessage (int p0, global::Java.Lang.Object p1)
		{
			// p1 may be any Java object; it is passed by its existing handle and, unlike the list
			// arguments elsewhere, needs no conversion or release.
			if (id_handleMessage_ILjava_lang_Object_ == IntPtr.Zero)
				id_handleMessage_ILjava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "handleMessage", "(ILjava/lang/Object;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_handleMessage_ILjava_lang_Object_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "handleMessage", "(ILjava/lang/Object;)V"), new JValue (p0), new JValue (p1));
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
		/// Both the chunk and the exception are wrapped without taking ownership before the virtual
		/// OnChunkLoadError is called.
		/// </summary>
		static void n_OnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			MultiTrackChunkSource __this = global::Java.Lang.Object.GetObject<MultiTrackChunkSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Chunk p0 = global::Java.Lang.Object.GetObject<Chunk> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Exception p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Exception> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnChunkLoadError (p0, p1);
		}
		#pragma warning restore 0169

		static IntPtr id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='MultiTrackChunkSource']/method[@name='onChunkLoadError' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.chunk.Chunk'] and parameter[2][@type='java.lang.Exception']]"
		[Register ("onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V", "GetOnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_Handler")]
		public virtual unsafe void OnChunkLoadError (Chunk p0, global::Java.Lang.Exception p1)
		{
			// The chunk and the exception both cross as existing Java objects; since the parameter
			// is a Java.Lang.Exception wrapper, a managed System.Exception can't be passed here
			// directly.
			if (id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ == IntPtr.Zero)
				id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_ = JNIEnv.GetMethodID (class_ref, "onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_, new JValue (p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V"), new JValue (p0), new JValue (p1));
		}

	}
}
