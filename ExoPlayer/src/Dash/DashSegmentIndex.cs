/*
 * Exposes a Java segment-index type to .NET in two ways: DashSegmentIndex holds the
 * INDEX_UNBOUNDED constant, and IDashSegmentIndexInvoker wraps a Java object of that type so
 * managed code can call it. Each invoker member looks up its Java method ID on first use, caches
 * it, and calls through JNI on the wrapped handle. The static n_ methods run the other way: the
 * delegates built by the Get...Handler methods let Java calls reach them, and they forward to the
 * managed object behind the Java reference. The invoker owns one global reference to the wrapped
 * object's class, which it releases in Dispose.
 */
using System;
using Android.Runtime;
using Com.Google.Android.Exoplayer.Dash.Mpd;

namespace Com.Google.Android.Exoplayer.Dash{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.dash']/interface[@name='DashSegmentIndex']"
	[Register ("com/google/android/exoplayer/dash/DashSegmentIndex")]
	public abstract class DashSegmentIndex {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash']/interface[@name='DashSegmentIndex']/field[@name='INDEX_UNBOUNDED']"
		[Register ("INDEX_UNBOUNDED")]
		public const int IndexUnbounded = unchecked ((int) 0xffffffff);

		/// <summary>
		/// Internal, so only this assembly can derive from the class; its only content is
		/// IndexUnbounded, whose unchecked cast of 0xffffffff gives -1, the same value as
		/// DashWrappingSegmentIndex.InterfaceConsts.IndexUnbounded.
		/// </summary>
		internal DashSegmentIndex ()
		{
		}
	}

	/// <summary>
	/// The private constructor means this abstract type can be neither instantiated nor derived
	/// from elsewhere, so it only gives another name through which the inherited constant can be
	/// reached.
	/// </summary>
	[global::System.Obsolete ("Use the 'DashSegmentIndex' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class DashSegmentIndexConsts : Com.Google.Android.Exoplayer.Dash.DashSegmentIndex {
		private DashSegmentIndexConsts () {}
	}

	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is produced for this class, so it only wraps
	/// Java objects that already exist and never creates them.
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/dash/DashSegmentIndex", DoNotGenerateAcw=true)]
	internal class IDashSegmentIndexInvoker : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex {
		/// <summary>
		/// Resolved once, when the type is initialized, and used only by Validate for the instance
		/// check; method lookups use the per-instance class_ref instead.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/google/android/exoplayer/dash/DashSegmentIndex");
		/// <summary>
		/// Global reference to the wrapped object's own runtime class, which may be an implementing
		/// subclass; this instance owns it and releases it in Dispose.
		/// </summary>
		IntPtr class_ref;


		/// <summary>
		/// Returns the managed peer for a handle; transfer tells whether that call takes over the
		/// caller's reference.
		/// </summary>
		public static new global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor stores the handle, so a Java object of any other type
		/// is rejected with an InvalidCastException naming both classes, rather than giving a
		/// wrapper whose later calls would fail.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.google.android.exoplayer.dash.DashSegmentIndex"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference once and zeroes the field, so a second Dispose does
		/// not delete it again; base.Dispose then handles the object's own reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
	
		public IDashSegmentIndexInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// A local reference to the object's class lasts only for the current JNI frame, so it
			// is promoted to a global reference for use in later calls, then freed so local
			// references do not accumulate.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDashSegmentIndexInvoker); }
		}

		/// <summary>
		/// Built on the first request and reused afterwards; calls from Java to getFirstSegmentNum
		/// come through it to n_GetFirstSegmentNum.
		/// </summary>
		static Delegate cb_getFirstSegmentNum;
#pragma warning disable 0169
		static Delegate GetGetFirstSegmentNumHandler ()
		{
			if (cb_getFirstSegmentNum == null)
				cb_getFirstSegmentNum = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetFirstSegmentNum);
			return cb_getFirstSegmentNum;
		}

		/// <summary>
		/// Resolves the managed object for the Java this with DoNotTransfer, since the reference
		/// belongs to the JNI caller, and returns its FirstSegmentNum.
		/// </summary>
		static int n_GetFirstSegmentNum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstSegmentNum;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached per instance because the lookup is made on this instance's class_ref; zero means
		/// not yet looked up.
		/// </summary>
		IntPtr id_getFirstSegmentNum;
		/// <summary>
		/// Signature ()I: no arguments, returns a Java int.
		/// </summary>
		public unsafe int FirstSegmentNum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/interface[@name='DashSegmentIndex']/method[@name='getFirstSegmentNum' and count(parameter)=0]"
			get {
				if (id_getFirstSegmentNum == IntPtr.Zero)
					id_getFirstSegmentNum = JNIEnv.GetMethodID (class_ref, "getFirstSegmentNum", "()I");
				return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getFirstSegmentNum);
			}
		}

		/// <summary>
		/// Same lazy delegate, callback and cached-ID pattern as FirstSegmentNum, for
		/// getLastSegmentNum.
		/// </summary>
		static Delegate cb_getLastSegmentNum;
#pragma warning disable 0169
		static Delegate GetGetLastSegmentNumHandler ()
		{
			if (cb_getLastSegmentNum == null)
				cb_getLastSegmentNum = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLastSegmentNum);
			return cb_getLastSegmentNum;
		}

		static int n_GetLastSegmentNum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LastSegmentNum;
		}
#pragma warning restore 0169

		IntPtr id_getLastSegmentNum;
		public unsafe int LastSegmentNum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/interface[@name='DashSegmentIndex']/method[@name='getLastSegmentNum' and count(parameter)=0]"
			get {
				if (id_getLastSegmentNum == IntPtr.Zero)
					id_getLastSegmentNum = JNIEnv.GetMethodID (class_ref, "getLastSegmentNum", "()I");
				return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getLastSegmentNum);
			}
		}

		static Delegate cb_getDurationUs_I;
#pragma warning disable 0169
		static Delegate GetGetDurationUs_IHandler ()
		{
			if (cb_getDurationUs_I == null)
				cb_getDurationUs_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetDurationUs_I);
			return cb_getDurationUs_I;
		}

		static long n_GetDurationUs_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetDurationUs (p0);
		}
#pragma warning restore 0169

		IntPtr id_getDurationUs_I;
		/// <summary>
		/// Signature (I)J: the int argument is packed into a JValue and the Java long comes back as
		/// a C# long.
		/// </summary>
		public unsafe long GetDurationUs (int p0)
		{
			if (id_getDurationUs_I == IntPtr.Zero)
				id_getDurationUs_I = JNIEnv.GetMethodID (class_ref, "getDurationUs", "(I)J");
			return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getDurationUs_I, new JValue (p0));
		}

		static Delegate cb_getSegmentNum_J;
#pragma warning disable 0169
		static Delegate GetGetSegmentNum_JHandler ()
		{
			if (cb_getSegmentNum_J == null)
				cb_getSegmentNum_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, int>) n_GetSegmentNum_J);
			return cb_getSegmentNum_J;
		}

		static int n_GetSegmentNum_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetSegmentNum (p0);
		}
#pragma warning restore 0169

		IntPtr id_getSegmentNum_J;
		/// <summary>
		/// Signature (J)I: takes a long and returns an int, the reverse of GetDurationUs and
		/// GetTimeUs.
		/// </summary>
		public unsafe int GetSegmentNum (long p0)
		{
			if (id_getSegmentNum_J == IntPtr.Zero)
				id_getSegmentNum_J = JNIEnv.GetMethodID (class_ref, "getSegmentNum", "(J)I");
			return JNIEnv.CallIntMethod (((global::Java.Lang.Object) this).Handle, id_getSegmentNum_J, new JValue (p0));
		}

		static Delegate cb_getSegmentUrl_I;
#pragma warning disable 0169
		static Delegate GetGetSegmentUrl_IHandler ()
		{
			if (cb_getSegmentUrl_I == null)
				cb_getSegmentUrl_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetSegmentUrl_I);
			return cb_getSegmentUrl_I;
		}

		/// <summary>
		/// ToLocalJniHandle turns the returned RangedUri into a local JNI reference, which Java
		/// receives as the method result.
		/// </summary>
		static IntPtr n_GetSegmentUrl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetSegmentUrl (p0));
		}
#pragma warning restore 0169

		IntPtr id_getSegmentUrl_I;
		public unsafe global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri GetSegmentUrl (int p0)
		{
			if (id_getSegmentUrl_I == IntPtr.Zero)
				id_getSegmentUrl_I = JNIEnv.GetMethodID (class_ref, "getSegmentUrl", "(I)Lcom/google/android/exoplayer/dash/mpd/RangedUri;");
			// CallObjectMethod returns a local reference; TransferLocalRef hands it to the
			// RangedUri wrapper, which then owns it, so it is neither leaked nor freed twice.
			return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri> (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getSegmentUrl_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_getTimeUs_I;
#pragma warning disable 0169
		static Delegate GetGetTimeUs_IHandler ()
		{
			if (cb_getTimeUs_I == null)
				cb_getTimeUs_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetTimeUs_I);
			return cb_getTimeUs_I;
		}

		static long n_GetTimeUs_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetTimeUs (p0);
		}
#pragma warning restore 0169

		IntPtr id_getTimeUs_I;
		/// <summary>
		/// Signature (I)J, like GetDurationUs.
		/// </summary>
		public unsafe long GetTimeUs (int p0)
		{
			if (id_getTimeUs_I == IntPtr.Zero)
				id_getTimeUs_I = JNIEnv.GetMethodID (class_ref, "getTimeUs", "(I)J");
			return JNIEnv.CallLongMethod (((global::Java.Lang.Object) this).Handle, id_getTimeUs_I, new JValue (p0));
		}

	}

}
