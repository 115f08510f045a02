/*
 * Binds the Java VideoSurfaceView class as a managed SurfaceView subclass. The constructors create
 * the Java object through JNI, using cached method IDs when the exact type is built and the
 * subclass's own Java type otherwise. SetVideoWidthHeightRatio calls into Java, and a static
 * handler routes Java calls of that method back into the managed virtual. The class handle and
 * method IDs live in static fields, filled on first use and shared by every instance.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Com.Google.Android.Exoplayer
{
	/// <summary>
	/// DoNotGenerateAcw stops a Java wrapper class from being emitted for this type, since it binds
	/// an existing Java class.
	/// </summary>
	[Register ("com/google/android/exoplayer/VideoSurfaceView", DoNotGenerateAcw = true)]
	public class VideoSurfaceView : SurfaceView
	{
		const string ContextAttributeSetSignature = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";
		const string ContextSignature = "(Landroid/content/Context;)V";

		internal static IntPtr java_class_handle;
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		static IntPtr id_ctor_Landroid_content_Context_;
		static Delegate cb_setVideoWidthHeightRatio_F;
		static IntPtr id_setVideoWidthHeightRatio_F;

		/// <summary>
		/// FindClass fills java_class_handle on first use and returns the cached handle after that.
		/// </summary>
		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/google/android/exoplayer/VideoSurfaceView", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (VideoSurfaceView); }
		}

		/// <summary>
		/// Wraps an existing Java instance; transfer says whether this peer takes over the JNI
		/// reference.
		/// </summary>
		protected VideoSurfaceView (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", ContextAttributeSetSignature, "")]
		public VideoSurfaceView (Context p0, IAttributeSet p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, construction stops here so a second Java
			// object is not created.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass is created through its own Java type, taken from GetType(), so
			// the Java object has the subclass's class. Only the exact type uses the cached
			// VideoSurfaceView constructor ID.
			if (GetType () != typeof (VideoSurfaceView)) {
				var createArgs = new JValue[] { new JValue (p0), new JValue (p1) };
				SetHandle (JNIEnv.StartCreateInstance (GetType (), ContextAttributeSetSignature, createArgs), JniHandleOwnership.TransferLocalRef);
				var finishArgs = new JValue[] { new JValue (p0), new JValue (p1) };
				JNIEnv.FinishCreateInstance (Handle, ContextAttributeSetSignature, finishArgs);
				return;
			}

			if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", ContextAttributeSetSignature);

			var startArgs = new JValue[] { new JValue (p0), new JValue (p1) };
			// SetHandle runs between StartCreateInstance and FinishCreateInstance, so this peer
			// already holds the handle when the constructor call finishes.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, startArgs), JniHandleOwnership.TransferLocalRef);
			var endArgs = new JValue[] { new JValue (p0), new JValue (p1) };
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, endArgs);
		}

		[Register (".ctor", ContextSignature, "")]
		public VideoSurfaceView (Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (VideoSurfaceView)) {
				var createArgs = new JValue[] { new JValue (p0) };
				SetHandle (JNIEnv.StartCreateInstance (GetType (), ContextSignature, createArgs), JniHandleOwnership.TransferLocalRef);
				var finishArgs = new JValue[] { new JValue (p0) };
				JNIEnv.FinishCreateInstance (Handle, ContextSignature, finishArgs);
				return;
			}

			// Same steps as the two-argument constructor, with the single-Context descriptor and
			// its own cached constructor ID.
			if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
				id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", ContextSignature);

			var startArgs = new JValue[] { new JValue (p0) };
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, startArgs), JniHandleOwnership.TransferLocalRef);
			var endArgs = new JValue[] { new JValue (p0) };
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, endArgs);
		}

		static Delegate GetSetVideoWidthHeightRatio_FHandler ()
		{
			// Created once and cached. The connector on SetVideoWidthHeightRatio names this
			// method, and it is how Java calls of setVideoWidthHeightRatio reach managed code.
			if (cb_setVideoWidthHeightRatio_F == null)
				cb_setVideoWidthHeightRatio_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetVideoWidthHeightRatio_F);
			return cb_setVideoWidthHeightRatio_F;
		}

		static void n_SetVideoWidthHeightRatio_F (IntPtr jnienv, IntPtr native__this, float p0)
		{
			// DoNotTransfer leaves the incoming reference with its JNI caller. The call goes
			// through the virtual method, so a subclass override runs.
			var view = Java.Lang.Object.GetObject<VideoSurfaceView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			view.SetVideoWidthHeightRatio (p0);
		}

		[Register ("setVideoWidthHeightRatio", "(F)V", "GetSetVideoWidthHeightRatio_FHandler")]
		public virtual void SetVideoWidthHeightRatio (float p0)
		{
			if (id_setVideoWidthHeightRatio_F == IntPtr.Zero)
				id_setVideoWidthHeightRatio_F = JNIEnv.GetMethodID (class_ref, "setVideoWidthHeightRatio", "(F)V");

			// For the exact type a normal virtual call is enough. For a subclass, the call is made
			// nonvirtually against the VideoSurfaceView class, so a managed override that calls
			// base reaches the Java implementation instead of being dispatched back into itself.
			// In that branch the method ID is looked up on every call rather than cached.
			if (GetType () == ThresholdType) {
				var args = new JValue[] { new JValue (p0) };
				JNIEnv.CallVoidMethod (Handle, id_setVideoWidthHeightRatio_F, args);
				return;
			}

			var handle = Handle;
			var thresholdClass = ThresholdClass;
			var methodId = JNIEnv.GetMethodID (ThresholdClass, "setVideoWidthHeightRatio", "(F)V");
			var nonvirtualArgs = new JValue[] { new JValue (p0) };
			JNIEnv.CallNonvirtualVoidMethod (handle, thresholdClass, methodId, nonvirtualArgs);
		}
	}
}
