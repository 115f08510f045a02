/*
 * Binds the Java class DashWrappingSegmentIndex as a managed class that can be constructed from
 * .NET and subclassed. The constructor builds the Java object from a SegmentIndex, a Uri and a
 * long. Each member then calls the matching Java method through a method ID cached in a static
 * field. For an instance of a managed subclass, members call this class's Java code nonvirtually,
 * and the Register attributes together with the n_ callbacks let Java calls reach managed
 * overrides. InterfaceConsts repeats INDEX_UNBOUNDED as -1.
 */
using System;
using Android.Runtime;
using Com.Google.Android.Exoplayer.Dash.Mpd;
using Com.Google.Android.Exoplayer.Parser;
using Android.Net;
namespace Com.Google.Android.Exoplayer.Dash{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/dash/DashWrappingSegmentIndex", DoNotGenerateAcw=true)]
	public class DashWrappingSegmentIndex : global::Java.Lang.Object, global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex {

		/// <summary>
		/// FindClass with ref fills java_class_handle on the first call and returns the cached
		/// handle afterwards, so the class is resolved lazily and shared by all instances.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/dash/DashWrappingSegmentIndex", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name this exact class; each member compares GetType()
		/// with ThresholdType to tell a managed subclass from a direct instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (DashWrappingSegmentIndex); }
		}

		/// <summary>
		/// Wraps an existing Java object handle instead of creating one; transfer states who owns
		/// that reference.
		/// </summary>
		protected DashWrappingSegmentIndex (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the (SegmentIndex, Uri, long) Java constructor; it is used only when the
		/// exact class, not a subclass, is being built.
		/// </summary>
		static IntPtr id_ctor_Lcom_google_android_exoplayer_parser_SegmentIndex_Landroid_net_Uri_J;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/constructor[@name='DashWrappingSegmentIndex' and count(parameter)=3 and parameter[1][@type='com.google.android.exoplayer.parser.SegmentIndex'] and parameter[2][@type='android.net.Uri'] and parameter[3][@type='long']]"
		[Register (".ctor", "(Lcom/google/android/exoplayer/parser/SegmentIndex;Landroid/net/Uri;J)V", "")]
		public unsafe DashWrappingSegmentIndex (global::Com.Google.Android.Exoplayer.Parser.SegmentIndex p0, global::Android.Net.Uri p1, long p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the managed object is already tied to a Java object, so a
			// second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// For a managed subclass, the Java object is created from the subclass's own Java
			// type, found from GetType(), so that Java dispatch can reach its overrides; the
			// constructor is named by its signature string instead of a cached ID.
			if (GetType () != typeof (DashWrappingSegmentIndex)) {
				// SetHandle adopts the local reference from StartCreateInstance, and
				// FinishCreateInstance then completes construction; both get the same three
				// JValues, which must match the signature string.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lcom/google/android/exoplayer/parser/SegmentIndex;Landroid/net/Uri;J)V", new JValue (p0), new JValue (p1), new JValue (p2)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lcom/google/android/exoplayer/parser/SegmentIndex;Landroid/net/Uri;J)V", new JValue (p0), new JValue (p1), new JValue (p2));
				return;
			}

			// Direct instance: the <init> ID of this exact class is looked up once and reused for
			// every later construction.
			if (id_ctor_Lcom_google_android_exoplayer_parser_SegmentIndex_Landroid_net_Uri_J == IntPtr.Zero)
				id_ctor_Lcom_google_android_exoplayer_parser_SegmentIndex_Landroid_net_Uri_J = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/google/android/exoplayer/parser/SegmentIndex;Landroid/net/Uri;J)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_google_android_exoplayer_parser_SegmentIndex_Landroid_net_Uri_J, new JValue (p0), new JValue (p1), new JValue (p2)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_google_android_exoplayer_parser_SegmentIndex_Landroid_net_Uri_J, new JValue (p0), new JValue (p1), new JValue (p2));
		}

		/// <summary>
		/// Connector named in the Register attribute on the FirstSegmentNum getter;
		/// GetGetFirstSegmentNumHandler supplies this delegate, through which Java calls to
		/// getFirstSegmentNum reach n_GetFirstSegmentNum.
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
		/// Finds the managed peer of the Java this without taking over its reference and reads the
		/// virtual FirstSegmentNum, so a managed override supplies the answer to Java.
		/// </summary>
		static int n_GetFirstSegmentNum (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstSegmentNum;
		}
#pragma warning restore 0169

		/// <summary>
		/// Static, unlike the invoker's per-instance IDs, because it is always looked up on this
		/// one class.
		/// </summary>
		static IntPtr id_getFirstSegmentNum;
		public virtual unsafe int FirstSegmentNum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getFirstSegmentNum' and count(parameter)=0]"
			[Register ("getFirstSegmentNum", "()I", "GetGetFirstSegmentNumHandler")]
			get {
				if (id_getFirstSegmentNum == IntPtr.Zero)
					id_getFirstSegmentNum = JNIEnv.GetMethodID (class_ref, "getFirstSegmentNum", "()I");
				// A direct instance calls virtually. When a subclass override calls base, a
				// virtual call would dispatch back through the Java subclass into that same
				// override and recurse. The call is therefore made nonvirtually on ThresholdClass,
				// with the method ID looked up again on every such call.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getFirstSegmentNum);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getFirstSegmentNum", "()I"));
			}
		}

		/// <summary>
		/// Same connector, callback and virtual/nonvirtual pattern as FirstSegmentNum, for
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
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LastSegmentNum;
		}
#pragma warning restore 0169

		static IntPtr id_getLastSegmentNum;
		public virtual unsafe int LastSegmentNum {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getLastSegmentNum' and count(parameter)=0]"
			[Register ("getLastSegmentNum", "()I", "GetGetLastSegmentNumHandler")]
			get {
				if (id_getLastSegmentNum == IntPtr.Zero)
					id_getLastSegmentNum = JNIEnv.GetMethodID (class_ref, "getLastSegmentNum", "()I");
				// Same split as FirstSegmentNum: virtual for a direct instance, nonvirtual on
				// ThresholdClass for a subclass.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod (Handle, id_getLastSegmentNum);
				else
					return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLastSegmentNum", "()I"));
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

		/// <summary>
		/// Forwards Java's int argument unchanged to the virtual GetDurationUs and returns its long
		/// result to Java.
		/// </summary>
		static long n_GetDurationUs_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetDurationUs (p0);
		}
#pragma warning restore 0169

		static IntPtr id_getDurationUs_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getDurationUs' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getDurationUs", "(I)J", "GetGetDurationUs_IHandler")]
		public virtual unsafe long GetDurationUs (int p0)
		{
			if (id_getDurationUs_I == IntPtr.Zero)
				id_getDurationUs_I = JNIEnv.GetMethodID (class_ref, "getDurationUs", "(I)J");
			// (I)J in both branches: the int goes in as a JValue, and a long comes back.
			if (GetType () == ThresholdType)
				return JNIEnv.CallLongMethod (Handle, id_getDurationUs_I, new JValue (p0));
			else
				return JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDurationUs", "(I)J"), new JValue (p0));
		}

		static Delegate cb_getSegmentNum_J;
#pragma warning disable 0169
		static Delegate GetGetSegmentNum_JHandler ()
		{
			if (cb_getSegmentNum_J == null)
				cb_getSegmentNum_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, int>) n_GetSegmentNum_J);
			return cb_getSegmentNum_J;
		}

		/// <summary>
		/// Forwards the long argument to the virtual GetSegmentNum; an override's int result is
		/// what Java receives.
		/// </summary>
		static int n_GetSegmentNum_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetSegmentNum (p0);
		}
#pragma warning restore 0169

		static IntPtr id_getSegmentNum_J;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getSegmentNum' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("getSegmentNum", "(J)I", "GetGetSegmentNum_JHandler")]
		public virtual unsafe int GetSegmentNum (long p0)
		{
			if (id_getSegmentNum_J == IntPtr.Zero)
				id_getSegmentNum_J = JNIEnv.GetMethodID (class_ref, "getSegmentNum", "(J)I");
			// (J)I: takes a long, returns an int; a subclass goes through the nonvirtual call, as
			// in the other members.
			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_getSegmentNum_J, new JValue (p0));
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSegmentNum", "(J)I"), new JValue (p0));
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
		/// ToLocalJniHandle gives Java a new local reference to the RangedUri returned by the
		/// managed method, which may be an override.
		/// </summary>
		static IntPtr n_GetSegmentUrl_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetSegmentUrl (p0));
		}
#pragma warning restore 0169

		static IntPtr id_getSegmentUrl_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getSegmentUrl' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getSegmentUrl", "(I)Lcom/google/android/exoplayer/dash/mpd/RangedUri;", "GetGetSegmentUrl_IHandler")]
		public virtual unsafe global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri GetSegmentUrl (int p0)
		{
			if (id_getSegmentUrl_I == IntPtr.Zero)
				id_getSegmentUrl_I = JNIEnv.GetMethodID (class_ref, "getSegmentUrl", "(I)Lcom/google/android/exoplayer/dash/mpd/RangedUri;");
			// Both branches wrap the returned local reference with TransferLocalRef, so the
			// RangedUri wrapper takes ownership of it.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri> (JNIEnv.CallObjectMethod (Handle, id_getSegmentUrl_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSegmentUrl", "(I)Lcom/google/android/exoplayer/dash/mpd/RangedUri;"), new JValue (p0)), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_getTimeUs_I;
#pragma warning disable 0169
		static Delegate GetGetTimeUs_IHandler ()
		{
			if (cb_getTimeUs_I == null)
				cb_getTimeUs_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetTimeUs_I);
			return cb_getTimeUs_I;
		}

		/// <summary>
		/// Forwards the int argument to the virtual GetTimeUs and returns its long result to Java.
		/// </summary>
		static long n_GetTimeUs_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex __this = global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.DashWrappingSegmentIndex> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetTimeUs (p0);
		}
#pragma warning restore 0169

		static IntPtr id_getTimeUs_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash']/class[@name='DashWrappingSegmentIndex']/method[@name='getTimeUs' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTimeUs", "(I)J", "GetGetTimeUs_IHandler")]
		public virtual unsafe long GetTimeUs (int p0)
		{
			if (id_getTimeUs_I == IntPtr.Zero)
				id_getTimeUs_I = JNIEnv.GetMethodID (class_ref, "getTimeUs", "(I)J");
			// (I)J, the same argument and result types as GetDurationUs, with the same virtual and
			// nonvirtual split.
			if (GetType () == ThresholdType)
				return JNIEnv.CallLongMethod (Handle, id_getTimeUs_I, new JValue (p0));
			else
				return JNIEnv.CallNonvirtualLongMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTimeUs", "(I)J"), new JValue (p0));
		}

		// The following are fields from: com.google.android.exoplayer.dash.DashSegmentIndex
		public static class InterfaceConsts {

			// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.dash']/interface[@name='DashSegmentIndex']/field[@name='INDEX_UNBOUNDED']"
			[Register ("INDEX_UNBOUNDED")]
			public const int IndexUnbounded = -1;
		}
	}
}
