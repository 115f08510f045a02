/*
 * Gives managed code a concrete wrapper for a Java Representation object and forwards the Index
 * and IndexUri getters to the Java getIndex and getIndexUri methods through JNI. Each getter looks
 * up its Java method ID on first use, caches it in a static field, then calls the method on the
 * wrapped handle.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Dash.Mpd {
	[global::Android.Runtime.Register ("com/google/android/exoplayer/dash/mpd/Representation", DoNotGenerateAcw=true)]
	internal class RepresentationInvoker : global::Com.Google.Android.Exoplayer.Dash.Mpd.Representation {
		/// <summary>
		/// Cached JNI method IDs, shared by every instance; zero means not yet looked up.
		/// </summary>
		static IntPtr id_getIndex;
		static IntPtr id_getIndexUri;
		/// <summary>
		/// Wraps an existing Java object handle, with the transfer argument saying who owns the
		/// reference.
		/// </summary>
		public RepresentationInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}
		protected override global::System.Type ThresholdType { get { return typeof (RepresentationInvoker); } }

		public override unsafe global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex Index {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='Representation']/method[@name='getIndex' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getIndex", "()Lcom/google/android/exoplayer/dash/DashSegmentIndex;", "GetGetIndexHandler")]
			get {
				// The lookup runs only while the cached ID is still zero, so later calls skip it.
				if (id_getIndex == IntPtr.Zero)
					id_getIndex = JNIEnv.GetMethodID (class_ref, "getIndex", "()Lcom/google/android/exoplayer/dash/DashSegmentIndex;");
				// TransferLocalRef hands the returned local reference to the managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.IDashSegmentIndex> (JNIEnv.CallObjectMethod  (Handle, id_getIndex), JniHandleOwnership.TransferLocalRef);
			}
		}

		public override unsafe global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri IndexUri {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='Representation']/method[@name='getIndexUri' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getIndexUri", "()Lcom/google/android/exoplayer/dash/mpd/RangedUri;", "GetGetIndexUriHandler")]
			get {
				if (id_getIndexUri == IntPtr.Zero)
					id_getIndexUri = JNIEnv.GetMethodID (class_ref, "getIndexUri", "()Lcom/google/android/exoplayer/dash/mpd/RangedUri;");
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri> (JNIEnv.CallObjectMethod  (Handle, id_getIndexUri), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
