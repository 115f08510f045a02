/*
 * Wraps a Java chunk object over JNI so managed code can drive it as a `Loader.ILoadable`. The
 * `Format` and `Trigger` properties read and write Java fields directly. The constructor allocates
 * and binds the Java peer. Each other member forwards to a Java method through a method id that is
 * looked up once and cached in a static field, and every state query goes back to Java on each
 * call. `ConsumeStream` also works in the other direction: a registered handler lets Java dispatch
 * `consumeStream` into managed overrides, and `ThresholdType` decides whether the outgoing call is
 * virtual or non-virtual.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Chunk
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/chunk/Chunk", DoNotGenerateAcw=true)]
	public abstract class Chunk : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Upstream.Loader.ILoadable {
		/// <summary>
		/// Field id for the Java `format` field; it stays zero until first use and is then shared
		/// by the getter and setter.
		/// </summary>
		static IntPtr format_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/field[@name='format']"
		[Register ("format")]
		public Com.Google.Android.Exoplayer.Chunk.Format Format {
			get {
				// The id is resolved on first access and reused for every later get or set; the
				// descriptor string has to match the Java field's declared type.
				if (format_jfieldId == IntPtr.Zero)
					format_jfieldId = JNIEnv.GetFieldID (class_ref, "format", "Lcom/google/android/exoplayer/chunk/Format;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, format_jfieldId);
				// `TransferLocalRef` hands the local reference returned by `GetObjectField` to the
				// wrapper, which releases it, so no local reference is left behind.
				return global::Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Chunk.Format> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (format_jfieldId == IntPtr.Zero)
					format_jfieldId = JNIEnv.GetFieldID (class_ref, "format", "Lcom/google/android/exoplayer/chunk/Format;");
				// A local reference is made for the value only for the duration of the `SetField`
				// call. The Java field keeps its own reference, so deleting this one afterwards is
				// correct. Skipping the delete would let local references pile up until the thread
				// returns to Java.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, format_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static IntPtr trigger_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/field[@name='trigger']"
		[Register ("trigger")]
		public int Trigger {
			get {
				if (trigger_jfieldId == IntPtr.Zero)
					trigger_jfieldId = JNIEnv.GetFieldID (class_ref, "trigger", "I");
				// The `I` descriptor means the value is read as a Java `int`, with no object
				// wrapping or reference handling.
				return JNIEnv.GetIntField (Handle, trigger_jfieldId);
			}
			set {
				if (trigger_jfieldId == IntPtr.Zero)
					trigger_jfieldId = JNIEnv.GetFieldID (class_ref, "trigger", "I");
				JNIEnv.SetField (Handle, trigger_jfieldId, value);
			}
		}

		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// Passing `java_class_handle` by `ref` lets `FindClass` store the class reference
				// there on the first call and return that cached value on later calls.
				return JNIEnv.FindClass ("com/google/android/exoplayer/chunk/Chunk", ref java_class_handle);
			}
		}

		/// <summary>
		/// `ConsumeStream` compares against `ThresholdType` and uses `ThresholdClass` to decide
		/// between a virtual call and a non-virtual call into the Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Chunk); }
		}

		/// <summary>
		/// Binds a wrapper to a Java object that already exists; `transfer` says whether this
		/// wrapper takes ownership of `javaReference`.
		/// </summary>
		protected Chunk (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/constructor[@name='Chunk' and count(parameter)=4 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSource'] and parameter[2][@type='com.google.android.exoplayer.upstream.DataSpec'] and parameter[3][@type='com.google.android.exoplayer.chunk.Format'] and parameter[4][@type='int']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;I)V", "")]
		public unsafe Chunk (global::Com.Google.Android.Exoplayer.Upstream.IDataSource p0, global::Com.Google.Android.Exoplayer.Upstream.DataSpec p1, global::Com.Google.Android.Exoplayer.Chunk.Format p2, int p3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero `Handle` means a Java peer is already bound (for example, when Java
			// created the object first), so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// For a derived managed type, the Java object is created from the Java class
			// registered for `GetType()`, matched by the same four-argument constructor signature.
			// This makes the peer an instance of the subclass's Java type rather than of `Chunk`.
			if (GetType () != typeof (Chunk)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;I)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				// The Java object is allocated and bound with `SetHandle` first, and only then
				// does its constructor run here. Calls from the Java constructor into managed
				// overrides can therefore find this instance.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;I)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
				return;
			}

			// On this path the constructor id is cached like the method ids and used with
			// `class_ref` directly.
			if (id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_I == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/upstream/DataSource;Lcom/google/android/exoplayer/upstream/DataSpec;Lcom/google/android/exoplayer/chunk/Format;I)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_I, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
					JniHandleOwnership.TransferLocalRef);
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_upstream_DataSource_Lcom_google_android_exoplayer_upstream_DataSpec_Lcom_google_android_exoplayer_chunk_Format_I, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
		}

		static IntPtr id_isLoadCanceled;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='isLoadCanceled' and count(parameter)=0]"
		public bool IsLoadCanceled {
			[Register ("isLoadCanceled", "()Z", "GetIsLoadCanceledHandler")]
			get {
				if (id_isLoadCanceled == IntPtr.Zero)
					id_isLoadCanceled = JNIEnv.GetMethodID (class_ref, "isLoadCanceled", "()Z");
				// Each read calls into Java, so the result always reflects the Java object's
				// current state; nothing is cached on the managed side.
				return JNIEnv.CallBooleanMethod (Handle, id_isLoadCanceled);
			}
		}

		static IntPtr id_isLoadFinished;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='isLoadFinished' and count(parameter)=0]"
		public bool IsLoadFinished {
			[Register ("isLoadFinished", "()Z", "GetIsLoadFinishedHandler")]
			get {
				if (id_isLoadFinished == IntPtr.Zero)
					id_isLoadFinished = JNIEnv.GetMethodID (class_ref, "isLoadFinished", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isLoadFinished);
			}
		}

		static IntPtr id_isReadFinished;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='isReadFinished' and count(parameter)=0]"
		public bool IsReadFinished {
			[Register ("isReadFinished", "()Z", "GetIsReadFinishedHandler")]
			get {
				if (id_isReadFinished == IntPtr.Zero)
					id_isReadFinished = JNIEnv.GetMethodID (class_ref, "isReadFinished", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isReadFinished);
			}
		}

		static IntPtr id_getLength;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='getLength' and count(parameter)=0]"
		public long Length {
			[Register ("getLength", "()J", "GetGetLengthHandler")]
			get {
				if (id_getLength == IntPtr.Zero)
					id_getLength = JNIEnv.GetMethodID (class_ref, "getLength", "()J");
				// Returned as a Java `long`, so the length keeps its full 64-bit range.
				return JNIEnv.CallLongMethod (Handle, id_getLength);
			}
		}

		static IntPtr id_getNonBlockingInputStream;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='getNonBlockingInputStream' and count(parameter)=0]"
		protected global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream NonBlockingInputStream {
			[Register ("getNonBlockingInputStream", "()Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;", "GetGetNonBlockingInputStreamHandler")]
			get {
				if (id_getNonBlockingInputStream == IntPtr.Zero)
					id_getNonBlockingInputStream = JNIEnv.GetMethodID (class_ref, "getNonBlockingInputStream", "()Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;");
				// The returned stream wrapper takes ownership of the local reference from
				// `CallObjectMethod`.
				return global::Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (JNIEnv.CallObjectMethod (Handle, id_getNonBlockingInputStream), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_bytesLoaded;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='bytesLoaded' and count(parameter)=0]"
		[Register ("bytesLoaded", "()J", "")]
		public long BytesLoaded ()
		{
			if (id_bytesLoaded == IntPtr.Zero)
				id_bytesLoaded = JNIEnv.GetMethodID (class_ref, "bytesLoaded", "()J");
			// Every call asks Java again, so repeated calls during a load can return growing
			// values.
			return JNIEnv.CallLongMethod (Handle, id_bytesLoaded);
		}

		static IntPtr id_cancelLoad;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='cancelLoad' and count(parameter)=0]"
		[Register ("cancelLoad", "()V", "")]
		public void CancelLoad ()
		{
			if (id_cancelLoad == IntPtr.Zero)
				id_cancelLoad = JNIEnv.GetMethodID (class_ref, "cancelLoad", "()V");
			// Forwards straight to Java; any effect shows up only through later reads of
			// `IsLoadCanceled` and the other state queries.
			JNIEnv.CallVoidMethod (Handle, id_cancelLoad);
		}

		static IntPtr id_consume;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='consume' and count(parameter)=0]"
		[Register ("consume", "()V", "")]
		public void Consume ()
		{
			if (id_consume == IntPtr.Zero)
				id_consume = JNIEnv.GetMethodID (class_ref, "consume", "()V");
			JNIEnv.CallVoidMethod (Handle, id_consume);
		}

		/// <summary>
		/// Cached delegate handed to the runtime when Java's `consumeStream` is bound to managed
		/// code; it is created once and reused.
		/// </summary>
		static Delegate cb_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
#pragma warning disable 0169
		static Delegate GetConsumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler ()
		{
			// `JNINativeWrapper.CreateDelegate` wraps the static entry point so managed exceptions
			// are handled at the JNI boundary instead of escaping into Java.
			if (cb_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == null)
				cb_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ConsumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_);
			return cb_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		}

		/// <summary>
		/// Java calls this entry point when `consumeStream` is dispatched on an object with a
		/// managed peer. Both references belong to the Java caller's frame, hence `DoNotTransfer`;
		/// the call then reaches the managed `ConsumeStream`, including any override.
		/// </summary>
		static void n_ConsumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Chunk.Chunk __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Chunk.Chunk> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0 = global::Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ConsumeStream (p0);
		}
#pragma warning restore 0169

		static IntPtr id_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='consumeStream' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream']]"
		[Register ("consumeStream", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)V", "GetConsumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler")]
		protected virtual unsafe void ConsumeStream (global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0)
		{
			if (id_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "consumeStream", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)V");
			// When the runtime type is exactly `ThresholdType`, a normal virtual call is made.
			// Otherwise a subclass is calling the base, so the Java implementation on
			// `ThresholdClass` is invoked non-virtually. A virtual call there would dispatch back
			// into the managed override and recurse. On that branch the method id is looked up on
			// every call rather than cached.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle,  id_consumeStream_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "consumeStream", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)V"), new JValue (p0));
		}

		static IntPtr id_init_Lcom_google_android_exoplayer_upstream_Allocator_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='init' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.Allocator']]"
		[Register ("init", "(Lcom/google/android/exoplayer/upstream/Allocator;)V", "")]
		public unsafe void Init (global::Com.Google.Android.Exoplayer.Upstream.IAllocator p0)
		{
			if (id_init_Lcom_google_android_exoplayer_upstream_Allocator_ == IntPtr.Zero)
				id_init_Lcom_google_android_exoplayer_upstream_Allocator_ = JNIEnv.GetMethodID (class_ref, "init", "(Lcom/google/android/exoplayer/upstream/Allocator;)V");
			// The allocator is passed to Java as a `JValue` wrapping its handle.
			JNIEnv.CallVoidMethod (Handle,  id_init_Lcom_google_android_exoplayer_upstream_Allocator_, new JValue (p0));
		}

		static IntPtr id_load;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='load' and count(parameter)=0]"
		[Register ("load", "()V", "")]
		public void Load ()
		{
			if (id_load == IntPtr.Zero)
				id_load = JNIEnv.GetMethodID (class_ref, "load", "()V");
			// Runs Java's `load` synchronously on the calling thread; this wrapper does no
			// threading of its own.
			JNIEnv.CallVoidMethod (Handle, id_load);
		}

		static IntPtr id_release;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "")]
		public void Release ()
		{
			if (id_release == IntPtr.Zero)
				id_release = JNIEnv.GetMethodID (class_ref, "release", "()V");
			// Forwards to Java's `release`; the managed wrapper and its handle remain valid after
			// the call.
			JNIEnv.CallVoidMethod (Handle, id_release);
		}

		static IntPtr id_resetReadPosition;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']/method[@name='resetReadPosition' and count(parameter)=0]"
		[Register ("resetReadPosition", "()V", "")]
		protected void ResetReadPosition ()
		{
			if (id_resetReadPosition == IntPtr.Zero)
				id_resetReadPosition = JNIEnv.GetMethodID (class_ref, "resetReadPosition", "()V");
			// `protected`, so only subclasses can call it; like the other calls, it acts on the
			// Java object's state.
			JNIEnv.CallVoidMethod (Handle, id_resetReadPosition);
		}
	}
}
