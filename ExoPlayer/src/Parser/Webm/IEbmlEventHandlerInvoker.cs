/*
 * Links C# code and Java objects of the EbmlEventHandler interface in both directions. Outgoing,
 * each public method looks up its Java method ID on the object's own runtime class and calls it
 * through JNI, converting reference arguments to temporary local references. Incoming, each n_
 * method receives a call from Java, finds the C# handler behind native__this and forwards the
 * arguments, converting strings and streams on the way. Each Get…Handler method builds its
 * delegate once and keeps it in a static field. The constructor checks the handle's type and holds
 * a global reference to its class, which Dispose releases.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Webm
{
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/webm/EbmlEventHandler", DoNotGenerateAcw=true)]
	internal class IEbmlEventHandlerInvoker : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler {

		/// <summary>
		/// Looked up once when the type is first used; Validate checks every incoming handle
		/// against this interface class.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/parser/webm/EbmlEventHandler");

		/// <summary>
		/// Per-instance global reference to the wrapped object's actual class, so method IDs
		/// resolve against that class; zero once disposed.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the C# handler for a Java handle; transfer decides whether the returned wrapper
		/// owns the reference.
		/// </summary>
		public static global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle of the wrong Java type throws
		/// InvalidCastException naming both classes and no wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.parser.webm.EbmlEventHandler"));
			return handle;
		}

		/// <summary>
		/// The global class reference is freed before the base disposes, then zeroed so a second
		/// Dispose does not free it twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEbmlEventHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields only a local reference, which dies with the current JNI frame;
			// it is promoted to a global one that can outlive it, and the local copy is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Returns the instance's own class rather than a static one, because the wrapped object
		/// may be any Java class that implements the interface.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IEbmlEventHandlerInvoker); }
		}

		/// <summary>
		/// Static so the delegate is made once; holding it here also keeps it from being
		/// garbage-collected while Java may still call through it.
		/// </summary>
		static Delegate cb_getElementType_I;
		#pragma warning disable 0169
		static Delegate GetGetElementType_IHandler ()
		{
			if (cb_getElementType_I == null)
				cb_getElementType_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetElementType_I);
			return cb_getElementType_I;
		}

		/// <summary>
		/// native__this is borrowed from the Java caller, so DoNotTransfer leaves it unowned; the
		/// int answer goes back to Java unchanged.
		/// </summary>
		static int n_GetElementType_I (IntPtr jnienv, IntPtr native__this, int type)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetElementType (type);
		}
		#pragma warning restore 0169

		/// <summary>
		/// An instance field, not static, because the ID depends on this object's class_ref, which
		/// can differ between instances.
		/// </summary>
		IntPtr id_getElementType_I;
		public unsafe int GetElementType (int p0)
		{
			if (id_getElementType_I == IntPtr.Zero)
				id_getElementType_I = JNIEnv.GetMethodID (class_ref, "getElementType", "(I)I");
			return JNIEnv.CallIntMethod (Handle, id_getElementType_I, new JValue (p0));
		}

		static Delegate cb_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		#pragma warning disable 0169
		static Delegate GetOnBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler ()
		{
			if (cb_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == null)
				cb_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long, int, int, IntPtr, bool>) n_OnBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_);
			return cb_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		}

		/// <summary>
		/// Java passes contentsSize as an int here, while the master-element start callback
		/// receives it as a long.
		/// </summary>
		static bool n_OnBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_ (IntPtr jnienv, IntPtr native__this, int elementId, long elementOffset, int elementType, int contentsSize, IntPtr native_inputStream)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The stream reference belongs to the Java caller, so the wrapper is obtained without
			// taking ownership.
			global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream inputStream = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream> (native_inputStream, JniHandleOwnership.DoNotTransfer);
			// The handler's bool result is returned to Java as is.
			bool __ret = __this.OnBinaryElement (elementId, elementOffset, elementType, contentsSize, inputStream);
			return __ret;
		}
		#pragma warning restore 0169

		IntPtr id_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_;
		public unsafe bool OnBinaryElement (int p0, long p1, int p2, int p3, global::Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p4)
		{
			if (id_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_ == IntPtr.Zero)
				id_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_ = JNIEnv.GetMethodID (class_ref, "onBinaryElement", "(IJIILcom/google/android/exoplayer/upstream/NonBlockingInputStream;)Z");
			// The stream becomes a temporary local reference and is freed after the call; the four
			// numeric arguments are passed by value.
			IntPtr native_p4 = JNIEnv.ToLocalJniHandle (p4);
			bool __ret = JNIEnv.CallBooleanMethod (Handle, id_onBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
			JNIEnv.DeleteLocalRef (native_p4);
			return __ret;
		}

		static Delegate cb_onFloatElement_ID;
		#pragma warning disable 0169
		static Delegate GetOnFloatElement_IDHandler ()
		{
			if (cb_onFloatElement_ID == null)
				cb_onFloatElement_ID = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, double>) n_OnFloatElement_ID);
			return cb_onFloatElement_ID;
		}

		/// <summary>
		/// Java expects no return value, so the C# handler's call is made only for its effect.
		/// </summary>
		static void n_OnFloatElement_ID (IntPtr jnienv, IntPtr native__this, int elementId, double value)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnFloatElement (elementId, value);
		}
		#pragma warning restore 0169

		IntPtr id_onFloatElement_ID;
		/// <summary>
		/// Signature (ID)V: the element ID as int and the value as double, nothing returned.
		/// </summary>
		public unsafe void OnFloatElement (int p0, double p1)
		{
			if (id_onFloatElement_ID == IntPtr.Zero)
				id_onFloatElement_ID = JNIEnv.GetMethodID (class_ref, "onFloatElement", "(ID)V");
			JNIEnv.CallVoidMethod (Handle, id_onFloatElement_ID, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_onIntegerElement_IJ;
		#pragma warning disable 0169
		static Delegate GetOnIntegerElement_IJHandler ()
		{
			if (cb_onIntegerElement_IJ == null)
				cb_onIntegerElement_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_OnIntegerElement_IJ);
			return cb_onIntegerElement_IJ;
		}

		/// <summary>
		/// value arrives as a Java long and reaches the handler unchanged.
		/// </summary>
		static void n_OnIntegerElement_IJ (IntPtr jnienv, IntPtr native__this, int elementId, long value)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnIntegerElement (elementId, value);
		}
		#pragma warning restore 0169

		IntPtr id_onIntegerElement_IJ;
		/// <summary>
		/// Signature (IJ)V, so p1 must be a long; both values go by value and need no cleanup.
		/// </summary>
		public unsafe void OnIntegerElement (int p0, long p1)
		{
			if (id_onIntegerElement_IJ == IntPtr.Zero)
				id_onIntegerElement_IJ = JNIEnv.GetMethodID (class_ref, "onIntegerElement", "(IJ)V");
			JNIEnv.CallVoidMethod (Handle, id_onIntegerElement_IJ, new JValue (p0), new JValue (p1));
		}

		static Delegate cb_onMasterElementEnd_I;
		#pragma warning disable 0169
		static Delegate GetOnMasterElementEnd_IHandler ()
		{
			if (cb_onMasterElementEnd_I == null)
				cb_onMasterElementEnd_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnMasterElementEnd_I);
			return cb_onMasterElementEnd_I;
		}

		/// <summary>
		/// Only the element ID is passed on, so the handler must tie it to the matching start call
		/// itself.
		/// </summary>
		static void n_OnMasterElementEnd_I (IntPtr jnienv, IntPtr native__this, int elementId)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnMasterElementEnd (elementId);
		}
		#pragma warning restore 0169

		IntPtr id_onMasterElementEnd_I;
		public unsafe void OnMasterElementEnd (int p0)
		{
			if (id_onMasterElementEnd_I == IntPtr.Zero)
				id_onMasterElementEnd_I = JNIEnv.GetMethodID (class_ref, "onMasterElementEnd", "(I)V");
			JNIEnv.CallVoidMethod (Handle, id_onMasterElementEnd_I, new JValue (p0));
		}

		static Delegate cb_onMasterElementStart_IJIJ;
		#pragma warning disable 0169
		static Delegate GetOnMasterElementStart_IJIJHandler ()
		{
			if (cb_onMasterElementStart_IJIJ == null)
				cb_onMasterElementStart_IJIJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long, int, long>) n_OnMasterElementStart_IJIJ);
			return cb_onMasterElementStart_IJIJ;
		}

		/// <summary>
		/// contentsSize is a long here, unlike the int size on the binary callback, so larger sizes
		/// fit.
		/// </summary>
		static void n_OnMasterElementStart_IJIJ (IntPtr jnienv, IntPtr native__this, int elementId, long elementOffset, int elementType, long contentsSize)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnMasterElementStart (elementId, elementOffset, elementType, contentsSize);
		}
		#pragma warning restore 0169

		IntPtr id_onMasterElementStart_IJIJ;
		public unsafe void OnMasterElementStart (int p0, long p1, int p2, long p3)
		{
			if (id_onMasterElementStart_IJIJ == IntPtr.Zero)
				id_onMasterElementStart_IJIJ = JNIEnv.GetMethodID (class_ref, "onMasterElementStart", "(IJIJ)V");
			// Signature (IJIJ)V matches the int, long, int, long order of p0 to p3; a different
			// order would make GetMethodID fail.
			JNIEnv.CallVoidMethod (Handle, id_onMasterElementStart_IJIJ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
		}

		static Delegate cb_onStringElement_ILjava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetOnStringElement_ILjava_lang_String_Handler ()
		{
			if (cb_onStringElement_ILjava_lang_String_ == null)
				cb_onStringElement_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_OnStringElement_ILjava_lang_String_);
			return cb_onStringElement_ILjava_lang_String_;
		}

		static void n_OnStringElement_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int elementId, IntPtr native_value)
		{
			global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a C# string; DoNotTransfer leaves the reference with
			// the Java caller.
			string value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.OnStringElement (elementId, value);
		}
		#pragma warning restore 0169

		IntPtr id_onStringElement_ILjava_lang_String_;
		public unsafe void OnStringElement (int p0, string p1)
		{
			if (id_onStringElement_ILjava_lang_String_ == IntPtr.Zero)
				id_onStringElement_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onStringElement", "(ILjava/lang/String;)V");
			// A new local Java string is made from p1 for the call and freed once Java returns, so
			// the handler must not keep that reference.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JNIEnv.CallVoidMethod (Handle, id_onStringElement_ILjava_lang_String_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}


	}
}
