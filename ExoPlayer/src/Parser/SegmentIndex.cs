/*
 * Wraps a Java segment index object for C#: six properties read and write fields of the wrapped
 * Java instance, and a constructor creates a new Java instance from one int and four managed
 * arrays. Field IDs are looked up lazily against the class handle held by class_ref and cached in
 * static fields. Array values pass through temporary local references that are released after use.
 * Values live only in the Java object, so every property get reads the field again.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser {
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/SegmentIndex", DoNotGenerateAcw=true)]
	public sealed class SegmentIndex : global::Java.Lang.Object {
		
		/// <summary>
		/// Cached ID for a long array field ("[J"); it stays zero until DurationsUs is first
		/// accessed.
		/// </summary>
		static IntPtr durationsUs_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='durationsUs']"
		[global::Android.Runtime.Register ("durationsUs")]
		public global::System.Collections.Generic.IList<long> DurationsUs {
			get {
				if (durationsUs_jfieldId == IntPtr.Zero)
					durationsUs_jfieldId = JNIEnv.GetFieldID (class_ref, "durationsUs", "[J");
				// The returned list takes ownership of the local reference from GetObjectField, so
				// nothing is deleted here.
				return JavaArray<long>.FromJniHandle (JNIEnv.GetObjectField (Handle, durationsUs_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (durationsUs_jfieldId == IntPtr.Zero)
					durationsUs_jfieldId = JNIEnv.GetFieldID (class_ref, "durationsUs", "[J");
				IntPtr native_value = JavaArray<long>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, durationsUs_jfieldId, native_value);
				} finally {
					// Released in finally so the local reference is freed even if storing fails.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the int field "length"; it is bound to this class and is separate from the
		/// same-named ID in the track fragment wrapper.
		/// </summary>
		static IntPtr length_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='length']"
		[global::Android.Runtime.Register ("length")]
		public int Length {
			get {
				if (length_jfieldId == IntPtr.Zero)
					length_jfieldId = JNIEnv.GetFieldID (class_ref, "length", "I");
				return JNIEnv.GetIntField (Handle, length_jfieldId);
			}
			set {
				if (length_jfieldId == IntPtr.Zero)
					length_jfieldId = JNIEnv.GetFieldID (class_ref, "length", "I");
				JNIEnv.SetField (Handle, length_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for the long array field behind Offsets.
		/// </summary>
		static IntPtr offsets_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='offsets']"
		[global::Android.Runtime.Register ("offsets")]
		public global::System.Collections.Generic.IList<long> Offsets {
			get {
				if (offsets_jfieldId == IntPtr.Zero)
					offsets_jfieldId = JNIEnv.GetFieldID (class_ref, "offsets", "[J");
				return JavaArray<long>.FromJniHandle (JNIEnv.GetObjectField (Handle, offsets_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (offsets_jfieldId == IntPtr.Zero)
					offsets_jfieldId = JNIEnv.GetFieldID (class_ref, "offsets", "[J");
				IntPtr native_value = JavaArray<long>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, offsets_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the int field behind SizeBytes.
		/// </summary>
		static IntPtr sizeBytes_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='sizeBytes']"
		[global::Android.Runtime.Register ("sizeBytes")]
		public int SizeBytes {
			get {
				if (sizeBytes_jfieldId == IntPtr.Zero)
					sizeBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "sizeBytes", "I");
				return JNIEnv.GetIntField (Handle, sizeBytes_jfieldId);
			}
			set {
				if (sizeBytes_jfieldId == IntPtr.Zero)
					sizeBytes_jfieldId = JNIEnv.GetFieldID (class_ref, "sizeBytes", "I");
				JNIEnv.SetField (Handle, sizeBytes_jfieldId, value);
			}
		}
		
		/// <summary>
		/// Cached ID for the int array field ("[I") behind Sizes.
		/// </summary>
		static IntPtr sizes_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='sizes']"
		[global::Android.Runtime.Register ("sizes")]
		public global::System.Collections.Generic.IList<int> Sizes {
			get {
				if (sizes_jfieldId == IntPtr.Zero)
					sizes_jfieldId = JNIEnv.GetFieldID (class_ref, "sizes", "[I");
				return JavaArray<int>.FromJniHandle (JNIEnv.GetObjectField (Handle, sizes_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (sizes_jfieldId == IntPtr.Zero)
					sizes_jfieldId = JNIEnv.GetFieldID (class_ref, "sizes", "[I");
				IntPtr native_value = JavaArray<int>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, sizes_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		/// <summary>
		/// Cached ID for the long array field behind TimesUs.
		/// </summary>
		static IntPtr timesUs_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/field[@name='timesUs']"
		[global::Android.Runtime.Register ("timesUs")]
		public global::System.Collections.Generic.IList<long> TimesUs {
			get {
				if (timesUs_jfieldId == IntPtr.Zero)
					timesUs_jfieldId = JNIEnv.GetFieldID (class_ref, "timesUs", "[J");
				return JavaArray<long>.FromJniHandle (JNIEnv.GetObjectField (Handle, timesUs_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (timesUs_jfieldId == IntPtr.Zero)
					timesUs_jfieldId = JNIEnv.GetFieldID (class_ref, "timesUs", "[J");
				IntPtr native_value = JavaArray<long>.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, timesUs_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Every lookup in this class uses this class reference, which FindClass stores in
		/// java_class_handle on the first call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/parser/SegmentIndex", ref java_class_handle);
			}
		}
		
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (SegmentIndex); }
		}
		
		/// <summary>
		/// Wraps an existing Java reference without running any Java constructor.
		/// </summary>
		internal SegmentIndex (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		static IntPtr id_ctor_IarrayIarrayJarrayJarrayJ;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.parser']/class[@name='SegmentIndex']/constructor[@name='SegmentIndex' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int[]'] and parameter[3][@type='long[]'] and parameter[4][@type='long[]'] and parameter[5][@type='long[]']]"
		[global::Android.Runtime.Register (".ctor", "(I[I[J[J[J)V", "")]
		public unsafe SegmentIndex (int p0, int[] p1, long[] p2, long[] p3, long[] p4) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base starts with a zero handle; if a handle is already present when the body
			// runs, a Java object already exists, so the body returns without creating a second
			// one.
			if (Handle != IntPtr.Zero)
				return;
			
			// Each managed array is copied into a new Java array, held as a local reference,
			// before the constructor call.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			IntPtr native_p3 = JNIEnv.NewArray (p3);
			IntPtr native_p4 = JNIEnv.NewArray (p4);
			try {
				// "(I[I[J[J[J)V" matches the argument order: one int, one int[], three long[], and
				// no result.
				const string __id = "(I[I[J[J[J)V";
			
				try {
					// Five JValues on the stack, one for each constructor argument, at indexes 0
					// to 4 in signature order.
					JValue* __args = stackalloc JValue [5];
					__args [0] = new JValue (p0);
					__args [1] = new JValue (native_p1);
					__args [2] = new JValue (native_p2);
					__args [3] = new JValue (native_p3);
					__args [4] = new JValue (native_p4);
					// StartCreateInstance allocates the Java object for GetType(), and SetHandle
					// takes ownership of the local reference it returns.
					SetHandle (JNIEnv.StartCreateInstance (GetType (), __id, __args), JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance then runs the Java constructor, so both calls must use
					// the same __id and __args.
					JNIEnv.FinishCreateInstance (Handle, __id, __args);
				} finally {
				}
			
				// After construction the Java array contents are copied back into p1, so any
				// change the Java constructor made is visible to the caller, and then the local
				// reference is released; a null array skips both steps.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				// The last array gets the same copy-back and release; p0 needs neither because it
				// is passed by value.
				if (p4 != null) {
					JNIEnv.CopyArray (native_p4, p4);
					JNIEnv.DeleteLocalRef (native_p4);
				}
			} finally {
			}
		}
		
	}
}
