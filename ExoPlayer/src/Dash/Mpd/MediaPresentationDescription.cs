/*
 * Wraps a Java MediaPresentationDescription object so C# code can read and write its public fields
 * and create new instances through JNI. Each property looks up a JNI field ID on first use, caches
 * it in a static IntPtr, and then gets or sets that field on the Java object behind Handle.
 * class_ref resolves the Java class and caches it in java_class_handle, and every field and
 * constructor lookup goes through it. The object-typed fields convert between Java references and
 * managed objects, and they release any temporary local references they create. The public
 * constructor builds the Java object by one route for subclasses and another for this exact type.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Dash.Mpd
{
	/// <summary>
	/// A DASH media presentation description (mpd).
	/// </summary>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/dash/mpd/MediaPresentationDescription", DoNotGenerateAcw=true)]
	public class MediaPresentationDescription : global::Java.Lang.Object {

		/// <summary>
		/// Field ID shared by the getter and setter, so whichever runs first does the lookup.
		/// IntPtr.Zero means it has not been looked up yet. It is static because a field ID belongs
		/// to the class, not to one instance.
		/// </summary>
		static IntPtr availabilityStartTime_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='availabilityStartTime']"
		[Register ("availabilityStartTime")]
		public long AvailabilityStartTime {
			get {
				// "J" is the JNI type signature for a Java long.
				if (availabilityStartTime_jfieldId == IntPtr.Zero)
					availabilityStartTime_jfieldId = JNIEnv.GetFieldID (class_ref, "availabilityStartTime", "J");
				// Reads the live Java field on every call. No managed copy is kept, so changes
				// made on the Java side are seen at once.
				return JNIEnv.GetLongField (Handle, availabilityStartTime_jfieldId);
			}
			set {
				if (availabilityStartTime_jfieldId == IntPtr.Zero)
					availabilityStartTime_jfieldId = JNIEnv.GetFieldID (class_ref, "availabilityStartTime", "J");
				// Writes straight into the Java object's field. No range or sign check happens
				// here.
				JNIEnv.SetField (Handle, availabilityStartTime_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the duration field, looked up lazily in the same way as
		/// availabilityStartTime.
		/// </summary>
		static IntPtr duration_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='duration']"
		[Register ("duration")]
		public long Duration {
			get {
				if (duration_jfieldId == IntPtr.Zero)
					duration_jfieldId = JNIEnv.GetFieldID (class_ref, "duration", "J");
				return JNIEnv.GetLongField (Handle, duration_jfieldId);
			}
			set {
				if (duration_jfieldId == IntPtr.Zero)
					duration_jfieldId = JNIEnv.GetFieldID (class_ref, "duration", "J");
				JNIEnv.SetField (Handle, duration_jfieldId, value);
			}
		}

		static IntPtr dynamic_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='dynamic']"
		[Register ("dynamic")]
		public bool Dynamic {
			get {
				if (dynamic_jfieldId == IntPtr.Zero)
					dynamic_jfieldId = JNIEnv.GetFieldID (class_ref, "dynamic", "Z");
				return JNIEnv.GetBooleanField (Handle, dynamic_jfieldId);
			}
			set {
				if (dynamic_jfieldId == IntPtr.Zero)
					dynamic_jfieldId = JNIEnv.GetFieldID (class_ref, "dynamic", "Z");
				JNIEnv.SetField (Handle, dynamic_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the minBufferTime long field. It is filled on the first get or set.
		/// </summary>
		static IntPtr minBufferTime_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='minBufferTime']"
		[Register ("minBufferTime")]
		public long MinBufferTime {
			get {
				if (minBufferTime_jfieldId == IntPtr.Zero)
					minBufferTime_jfieldId = JNIEnv.GetFieldID (class_ref, "minBufferTime", "J");
				return JNIEnv.GetLongField (Handle, minBufferTime_jfieldId);
			}
			set {
				if (minBufferTime_jfieldId == IntPtr.Zero)
					minBufferTime_jfieldId = JNIEnv.GetFieldID (class_ref, "minBufferTime", "J");
				JNIEnv.SetField (Handle, minBufferTime_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the minUpdatePeriod long field. It is filled on the first get or set.
		/// </summary>
		static IntPtr minUpdatePeriod_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='minUpdatePeriod']"
		[Register ("minUpdatePeriod")]
		public long MinUpdatePeriod {
			get {
				if (minUpdatePeriod_jfieldId == IntPtr.Zero)
					minUpdatePeriod_jfieldId = JNIEnv.GetFieldID (class_ref, "minUpdatePeriod", "J");
				return JNIEnv.GetLongField (Handle, minUpdatePeriod_jfieldId);
			}
			set {
				if (minUpdatePeriod_jfieldId == IntPtr.Zero)
					minUpdatePeriod_jfieldId = JNIEnv.GetFieldID (class_ref, "minUpdatePeriod", "J");
				JNIEnv.SetField (Handle, minUpdatePeriod_jfieldId, value);
			}
		}

		/// <summary>
		/// The field's JNI signature is the raw java.util.List, so this accessor does not check the
		/// element type.
		/// </summary>
		static IntPtr periods_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='periods']"
		[Register ("periods")]
		public System.Collections.IList Periods {
			get {
				if (periods_jfieldId == IntPtr.Zero)
					periods_jfieldId = JNIEnv.GetFieldID (class_ref, "periods", "Ljava/util/List;");
				// GetObjectField returns a new local reference, or IntPtr.Zero when the Java field
				// is null.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, periods_jfieldId);
				// TransferLocalRef passes ownership of the local reference to the returned
				// JavaList, so it is not deleted here.
				return global::Android.Runtime.JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (periods_jfieldId == IntPtr.Zero)
					periods_jfieldId = JNIEnv.GetFieldID (class_ref, "periods", "Ljava/util/List;");
				// Converts the managed list into a Java list and returns a local reference that
				// this setter owns.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, periods_jfieldId, native_value);
				// After SetField the Java field holds its own reference to the list. Deleting the
				// temporary local reference keeps repeated sets from filling the JNI local
				// reference table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Cached ID for the timeShiftBufferDepth long field. It is filled on the first get or set.
		/// </summary>
		static IntPtr timeShiftBufferDepth_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='timeShiftBufferDepth']"
		[Register ("timeShiftBufferDepth")]
		public long TimeShiftBufferDepth {
			get {
				if (timeShiftBufferDepth_jfieldId == IntPtr.Zero)
					timeShiftBufferDepth_jfieldId = JNIEnv.GetFieldID (class_ref, "timeShiftBufferDepth", "J");
				return JNIEnv.GetLongField (Handle, timeShiftBufferDepth_jfieldId);
			}
			set {
				if (timeShiftBufferDepth_jfieldId == IntPtr.Zero)
					timeShiftBufferDepth_jfieldId = JNIEnv.GetFieldID (class_ref, "timeShiftBufferDepth", "J");
				JNIEnv.SetField (Handle, timeShiftBufferDepth_jfieldId, value);
			}
		}

		/// <summary>
		/// Cached ID for the utcTiming object field. Its signature names the UtcTimingElement Java
		/// class.
		/// </summary>
		static IntPtr utcTiming_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/field[@name='utcTiming']"
		[Register ("utcTiming")]
		public global::Com.Google.Android.Exoplayer.Dash.Mpd.UtcTimingElement UtcTiming {
			get {
				if (utcTiming_jfieldId == IntPtr.Zero)
					utcTiming_jfieldId = JNIEnv.GetFieldID (class_ref, "utcTiming", "Lcom/google/android/exoplayer/dash/mpd/UtcTimingElement;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, utcTiming_jfieldId);
				// GetObject returns a managed wrapper for the Java reference, and TransferLocalRef
				// gives that wrapper ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Android.Exoplayer.Dash.Mpd.UtcTimingElement> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (utcTiming_jfieldId == IntPtr.Zero)
					utcTiming_jfieldId = JNIEnv.GetFieldID (class_ref, "utcTiming", "Lcom/google/android/exoplayer/dash/mpd/UtcTimingElement;");
				// Produces a local reference for the managed wrapper's Java object. It is released
				// right after the field is set.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, utcTiming_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		/// <summary>
		/// Filled by FindClass on first access to class_ref, so later accesses skip the class
		/// lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/dash/mpd/MediaPresentationDescription", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MediaPresentationDescription); }
		}

		/// <summary>
		/// Wraps a Java reference that already exists. transfer says whether this wrapper takes
		/// over and frees that reference.
		/// </summary>
		protected MediaPresentationDescription (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Constructor method ID. It is looked up and cached only on the exact-type path below.
		/// </summary>
		static IntPtr id_ctor_JJJZJJLcom_google_android_exoplayer_dash_mpd_UtcTimingElement_Ljava_util_List_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.dash.mpd']/class[@name='MediaPresentationDescription']/constructor[@name='MediaPresentationDescription' and count(parameter)=8 and parameter[1][@type='long'] and parameter[2][@type='long'] and parameter[3][@type='long'] and parameter[4][@type='boolean'] and parameter[5][@type='long'] and parameter[6][@type='long'] and parameter[7][@type='com.google.android.exoplayer.dash.mpd.UtcTimingElement'] and parameter[8][@type='java.util.List&lt;com.google.android.exoplayer.dash.mpd.Period&gt;']]"
		[Register (".ctor", "(JJJZJJLcom/google/android/exoplayer/dash/mpd/UtcTimingElement;Ljava/util/List;)V", "")]
		public unsafe MediaPresentationDescription (long p0, long p1, long p2, bool p3, long p4, long p5, global::Com.Google.Android.Exoplayer.Dash.Mpd.UtcTimingElement p6, System.Collections.Generic.IList<global::Com.Google.Android.Exoplayer.Dash.Mpd.Period> p7) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already attached, so no second Java object is created for this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// The list is converted once, before the branch, and both paths delete the resulting
			// local reference before returning.
			IntPtr native_p7 = global::Android.Runtime.JavaList<global::Com.Google.Android.Exoplayer.Dash.Mpd.Period>.ToLocalJniHandle (p7);
			// A managed subclass needs its own Java peer type. The instance is therefore created
			// from GetType() and the signature string, not from class_ref.
			if (GetType () != typeof (MediaPresentationDescription)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(JJJZJJLcom/google/android/exoplayer/dash/mpd/UtcTimingElement;Ljava/util/List;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (native_p7)),
						JniHandleOwnership.TransferLocalRef);
				// Creation is split into start and finish. SetHandle attaches the wrapper after
				// allocation and before the Java constructor runs with the same eight arguments.
				JNIEnv.FinishCreateInstance (Handle, "(JJJZJJLcom/google/android/exoplayer/dash/mpd/UtcTimingElement;Ljava/util/List;)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (native_p7));
				JNIEnv.DeleteLocalRef (native_p7);
				return;
			}

			// Exact-type path. The <init> method ID is looked up once against class_ref and reused
			// by later constructions.
			if (id_ctor_JJJZJJLcom_google_android_exoplayer_dash_mpd_UtcTimingElement_Ljava_util_List_ == IntPtr.Zero)
				id_ctor_JJJZJJLcom_google_android_exoplayer_dash_mpd_UtcTimingElement_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "<init>", "(JJJZJJLcom/google/android/exoplayer/dash/mpd/UtcTimingElement;Ljava/util/List;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_JJJZJJLcom_google_android_exoplayer_dash_mpd_UtcTimingElement_Ljava_util_List_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (native_p7)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_JJJZJJLcom_google_android_exoplayer_dash_mpd_UtcTimingElement_Ljava_util_List_, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6), new JValue (native_p7));
			// Frees the temporary list reference. The constructed Java object keeps whatever
			// reference it took from the argument.
			JNIEnv.DeleteLocalRef (native_p7);
		}

	}
}
