/*
 * Wraps a Java subtitle-parsing helper class in C# through JNI, so that C# code can call the Java
 * object held in Handle. Each public member looks up the Java method ID once and then calls it. If
 * the runtime type is exactly this class, the call is virtual. For a C# subclass, the Java
 * implementation is called non-virtually, so that a C# override routed back from Java does not
 * call itself again. The static n_ methods and their Get...Handler factories carry calls the other
 * way: Java invokes them, they find the C# wrapper and then call the virtual member. The class
 * reference, method IDs and delegates sit in static fields shared by all instances and are filled
 * on first use.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Text {
	/// <summary>
	/// The Java class already exists under this name. DoNotGenerateAcw=true tells the binding not
	/// to produce a Java wrapper for this type itself.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/text/SubtitleParserHelper", DoNotGenerateAcw=true)]
	public class SubtitleParserHelper : global::Java.Lang.Object, global::Android.OS.Handler.ICallback, IJavaObject {
		/// <summary>
		/// Holds the Java class reference. It stays zero until class_ref is first read.
		/// </summary>
		internal new static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				// FindClass fills java_class_handle through the ref argument on the first call and
				// returns the cached value afterwards.
				return JNIEnv.FindClass ("com/google/android/exoplayer/text/SubtitleParserHelper", ref java_class_handle);
			}
		}

		/// <summary>
		/// Every member compares ThresholdType against GetType() to choose between virtual and
		/// non-virtual dispatch. ThresholdClass supplies the class for the non-virtual calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (SubtitleParserHelper); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists. The transfer argument says whether this
		/// wrapper takes ownership of that reference.
		/// </summary>
		protected SubtitleParserHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}



		static IntPtr id_ctor_Landroid_os_Looper_Lcom_google_android_exoplayer_text_SubtitleParser_;
		[global::Android.Runtime.RegisterAttribute (".ctor", "(Landroid/os/Looper;Lcom/google/android/exoplayer/text/SubtitleParser;)V", "")]
		public unsafe SubtitleParserHelper (global::Android.OS.Looper p0, global::Com.Google.Android.Exoplayer.Text.ISubtitleParser p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, so no second Java instance
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			// A C# subclass needs a Java instance of its own Java type, found from GetType(), so
			// that Java calls to overridden methods reach the subclass.
			if (GetType () != typeof (SubtitleParserHelper)) {
				SetHandle (
					JNIEnv.StartCreateInstance (GetType (), "(Landroid/os/Looper;Lcom/google/android/exoplayer/text/SubtitleParser;)V", new JValue (p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
				// Creation takes two steps: StartCreateInstance supplies the handle, which
				// SetHandle records, and FinishCreateInstance then runs the Java constructor with
				// the same arguments.
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/os/Looper;Lcom/google/android/exoplayer/text/SubtitleParser;)V", new JValue (p0), new JValue (p1));
				return;
			}

			// The constructor ID is looked up only on the first construction of this exact type
			// and is reused by all later instances.
			if (id_ctor_Landroid_os_Looper_Lcom_google_android_exoplayer_text_SubtitleParser_ == IntPtr.Zero)
				id_ctor_Landroid_os_Looper_Lcom_google_android_exoplayer_text_SubtitleParser_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/os/Looper;Lcom/google/android/exoplayer/text/SubtitleParser;)V");
			SetHandle (
				JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_os_Looper_Lcom_google_android_exoplayer_text_SubtitleParser_, new JValue (p0), new JValue (p1)),
				JniHandleOwnership.TransferLocalRef);
			// Same two-step creation, but on this class's own reference with the cached
			// constructor ID.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_os_Looper_Lcom_google_android_exoplayer_text_SubtitleParser_, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_getAndClearResult;
#pragma warning disable 0169
		/// <summary>
		/// The third argument of the Register attribute on AndClearResult names this method. The
		/// delegate is built once and then reused for every later callback.
		/// </summary>
		static Delegate GetGetAndClearResultHandler ()
		{
			if (cb_getAndClearResult == null)
				cb_getAndClearResult = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAndClearResult);
			return cb_getAndClearResult;
		}

		static IntPtr n_GetAndClearResult (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the incoming this reference belongs to the Java caller
			// for the length of the call.
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The C# result is turned into a new local reference that is handed back to Java.
			return JNIEnv.ToLocalJniHandle (__this.AndClearResult);
		}
#pragma warning restore 0169

		static IntPtr id_getAndClearResult;
		/// <summary>
		/// TransferLocalRef hands the returned local reference to the wrapper that GetObject
		/// produces, so the caller does not release it separately.
		/// </summary>
		public virtual unsafe global::Com.Google.Android.Exoplayer.Text.ISubtitle AndClearResult {
			[Register ("getAndClearResult", "()Lcom/google/android/exoplayer/text/Subtitle;", "GetGetAndClearResultHandler")]
			get {
				if (id_getAndClearResult == IntPtr.Zero)
					id_getAndClearResult = JNIEnv.GetMethodID (class_ref, "getAndClearResult", "()Lcom/google/android/exoplayer/text/Subtitle;");
				// In the subclass branch, the method ID is looked up from ThresholdClass on every
				// call instead of being cached.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.ISubtitle> (JNIEnv.CallObjectMethod  (Handle, id_getAndClearResult), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.ISubtitle> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAndClearResult", "()Lcom/google/android/exoplayer/text/Subtitle;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isParsing;
#pragma warning disable 0169
		static Delegate GetIsParsingHandler ()
		{
			if (cb_isParsing == null)
				cb_isParsing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsParsing);
			return cb_isParsing;
		}

		/// <summary>
		/// Java calls this entry point when isParsing reaches a C# override. It forwards the
		/// boolean unchanged.
		/// </summary>
		static bool n_IsParsing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsParsing;
		}
#pragma warning restore 0169

		static IntPtr id_isParsing;
		/// <summary>
		/// Returns the Java boolean directly; no wrapper object is involved.
		/// </summary>
		public virtual unsafe bool IsParsing {
			[Register ("isParsing", "()Z", "GetIsParsingHandler")]
			get {
				if (id_isParsing == IntPtr.Zero)
					id_isParsing = JNIEnv.GetMethodID (class_ref, "isParsing", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isParsing);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isParsing", "()Z"));
			}
		}

		static Delegate cb_getSampleHolder;
#pragma warning disable 0169
		static Delegate GetGetSampleHolderHandler ()
		{
			if (cb_getSampleHolder == null)
				cb_getSampleHolder = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSampleHolder);
			return cb_getSampleHolder;
		}

		/// <summary>
		/// Java calls this to get the SampleHolder, which may be overridden in C#. The result goes
		/// back to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetSampleHolder (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SampleHolder);
		}
#pragma warning restore 0169

		static IntPtr id_getSampleHolder;
		/// <summary>
		/// The returned SampleHolder wrapper takes ownership of the local reference from the Java
		/// call.
		/// </summary>
		public virtual unsafe global::Com.Google.Android.Exoplayer.SampleHolder SampleHolder {
			[Register ("getSampleHolder", "()Lcom/google/android/exoplayer/SampleHolder;", "GetGetSampleHolderHandler")]
			get {
				if (id_getSampleHolder == IntPtr.Zero)
					id_getSampleHolder = JNIEnv.GetMethodID (class_ref, "getSampleHolder", "()Lcom/google/android/exoplayer/SampleHolder;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (JNIEnv.CallObjectMethod  (Handle, id_getSampleHolder), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.SampleHolder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSampleHolder", "()Lcom/google/android/exoplayer/SampleHolder;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_flush;
#pragma warning disable 0169
		static Delegate GetFlushHandler ()
		{
			if (cb_flush == null)
				cb_flush = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Flush);
			return cb_flush;
		}

		/// <summary>
		/// Java calls this to run a C# Flush override. It has no return value.
		/// </summary>
		static void n_Flush (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Flush ();
		}
#pragma warning restore 0169

		static IntPtr id_flush;
		/// <summary>
		/// Takes no arguments and returns nothing. The two branches differ only in virtual or
		/// non-virtual dispatch.
		/// </summary>
		[Register ("flush", "()V", "GetFlushHandler")]
		public virtual unsafe void Flush ()
		{
			if (id_flush == IntPtr.Zero)
				id_flush = JNIEnv.GetMethodID (class_ref, "flush", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_flush);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "flush", "()V"));
		}

		static Delegate cb_handleMessage_Landroid_os_Message_;
#pragma warning disable 0169
		static Delegate GetHandleMessage_Landroid_os_Message_Handler ()
		{
			if (cb_handleMessage_Landroid_os_Message_ == null)
				cb_handleMessage_Landroid_os_Message_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HandleMessage_Landroid_os_Message_);
			return cb_handleMessage_Landroid_os_Message_;
		}

		static bool n_HandleMessage_Landroid_os_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Message argument is wrapped with DoNotTransfer, so its reference stays owned by
			// the Java caller.
			global::Android.OS.Message p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Message> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HandleMessage (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_handleMessage_Landroid_os_Message_;
		/// <summary>
		/// Implements Handler.ICallback.HandleMessage, so this object can serve as a Handler
		/// callback. The boolean from Java is returned as is.
		/// </summary>
		[Register ("handleMessage", "(Landroid/os/Message;)Z", "GetHandleMessage_Landroid_os_Message_Handler")]
		public virtual unsafe bool HandleMessage (global::Android.OS.Message p0)
		{
			if (id_handleMessage_Landroid_os_Message_ == IntPtr.Zero)
				id_handleMessage_Landroid_os_Message_ = JNIEnv.GetMethodID (class_ref, "handleMessage", "(Landroid/os/Message;)Z");
			bool __ret;
			// The message is passed to Java as a single JValue argument on both dispatch branches.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_handleMessage_Landroid_os_Message_, new JValue (p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "handleMessage", "(Landroid/os/Message;)Z"), new JValue (p0));
			return __ret;
		}

		static Delegate cb_startParseOperation;
#pragma warning disable 0169
		static Delegate GetStartParseOperationHandler ()
		{
			if (cb_startParseOperation == null)
				cb_startParseOperation = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartParseOperation);
			return cb_startParseOperation;
		}

		/// <summary>
		/// Entry point Java uses to reach a C# StartParseOperation override.
		/// </summary>
		static void n_StartParseOperation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Text.SubtitleParserHelper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartParseOperation ();
		}
#pragma warning restore 0169

		static IntPtr id_startParseOperation;
		/// <summary>
		/// Returns nothing, so nothing here shows whether a parse started.
		/// </summary>
		[Register ("startParseOperation", "()V", "GetStartParseOperationHandler")]
		public virtual unsafe void StartParseOperation ()
		{
			if (id_startParseOperation == IntPtr.Zero)
				id_startParseOperation = JNIEnv.GetMethodID (class_ref, "startParseOperation", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_startParseOperation);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "startParseOperation", "()V"));
		}

	}
}
