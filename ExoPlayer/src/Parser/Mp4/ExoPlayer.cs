/*
 * Wraps three Java classes of an MP4 parser so managed code can read and write their Java fields
 * and call their constructors and lookup methods through JNI: an abstract atom with container and
 * leaf subtypes, and a holder of default sample values. Each wrapper resolves its Java class on
 * first use through class_ref. It caches each field or method ID in a static field the first time
 * a member runs, then reads or writes through the instance Handle. Constructors allocate the Java
 * object first and run its constructor second, binding the handle between the two steps.
 * AtomInvoker lets a raw handle to an atom be wrapped even though Atom itself is abstract.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.IO;
namespace Com.Google.Android.Exoplayer.Parser.Mp4 {
	/// <summary>
	/// Base wrapper for the Java atom class. It holds the type code shared by both nested subtypes
	/// and the class lookup that each subtype hides with its own.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/parser/mp4/Atom", DoNotGenerateAcw=true)]
	internal abstract class Atom : Java.Lang.Object {
		/// <summary>
		/// Integer type codes mirroring the Java constants named in each attribute. As C# const
		/// fields they are compiled into callers and never read through JNI, so they must be kept
		/// equal to the Java values by hand.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("TYPE_TTML")]
		public const int TypeTtml = 1414810956;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_ac_3")]
		public const int TYPEAc3 = 1633889587;
		[global::Android.Runtime.RegisterAttribute ("TYPE_avc1")]
		public const int TYPEAvc1 = 1635148593;
		[global::Android.Runtime.RegisterAttribute ("TYPE_avc3")]
		public const int TYPEAvc3 = 1635148595;
		[global::Android.Runtime.RegisterAttribute ("TYPE_avcC")]
		public const int TYPEAvcC = 1635148611;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_dac3")]
		public const int TYPEDac3 = 1684103987;
		[global::Android.Runtime.RegisterAttribute ("TYPE_dec3")]
		public const int TYPEDec3 = 1684366131;
		[global::Android.Runtime.RegisterAttribute ("TYPE_ec_3")]
		public const int TYPEEc3 = 1700998451;
		[global::Android.Runtime.RegisterAttribute ("TYPE_enca")]
		public const int TYPEEnca = 1701733217;
		[global::Android.Runtime.RegisterAttribute ("TYPE_encv")]
		public const int TYPEEncv = 1701733238;
		[global::Android.Runtime.RegisterAttribute ("TYPE_esds")]
		public const int TYPEEsds = 1702061171;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_frma")]
		public const int TYPEFrma = 1718775137;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_hdlr")]
		public const int TYPEHdlr = 1751411826;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_mdat")]
		public const int TYPEMdat = 1835295092;
		[global::Android.Runtime.RegisterAttribute ("TYPE_mdhd")]
		public const int TYPEMdhd = 1835296868;
		[global::Android.Runtime.RegisterAttribute ("TYPE_mdia")]
		public const int TYPEMdia = 1835297121;
		[global::Android.Runtime.RegisterAttribute ("TYPE_minf")]
		public const int TYPEMinf = 1835626086;
		[global::Android.Runtime.RegisterAttribute ("TYPE_moof")]
		public const int TYPEMoof = 1836019558;
		[global::Android.Runtime.RegisterAttribute ("TYPE_moov")]
		public const int TYPEMoov = 1836019574;
		[global::Android.Runtime.RegisterAttribute ("TYPE_mp4a")]
		public const int TYPEMp4a = 1836069985;
		[global::Android.Runtime.RegisterAttribute ("TYPE_mvex")]
		public const int TYPEMvex = 1836475768;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_pasp")]
		public const int TYPEPasp = 1885434736;
		[global::Android.Runtime.RegisterAttribute ("TYPE_pssh")]
		public const int TYPEPssh = 1886614376;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_saiz")]
		public const int TYPESaiz = 1935763834;
		[global::Android.Runtime.RegisterAttribute ("TYPE_schi")]
		public const int TYPESchi = 1935894633;
		[global::Android.Runtime.RegisterAttribute ("TYPE_schm")]
		public const int TYPESchm = 1935894637;
		[global::Android.Runtime.RegisterAttribute ("TYPE_senc")]
		public const int TYPESenc = 1936027235;
		[global::Android.Runtime.RegisterAttribute ("TYPE_sidx")]
		public const int TYPESidx = 1936286840;
		[global::Android.Runtime.RegisterAttribute ("TYPE_sinf")]
		public const int TYPESinf = 1936289382;
		[global::Android.Runtime.RegisterAttribute ("TYPE_stbl")]
		public const int TYPEStbl = 1937007212;
		[global::Android.Runtime.RegisterAttribute ("TYPE_stsd")]
		public const int TYPEStsd = 1937011556;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_tenc")]
		public const int TYPETenc = 1952804451;
		[global::Android.Runtime.RegisterAttribute ("TYPE_tfdt")]
		public const int TYPETfdt = 1952867444;
		[global::Android.Runtime.RegisterAttribute ("TYPE_tfhd")]
		public const int TYPETfhd = 1952868452;
		[global::Android.Runtime.RegisterAttribute ("TYPE_tkhd")]
		public const int TYPETkhd = 1953196132;
		[global::Android.Runtime.RegisterAttribute ("TYPE_traf")]
		public const int TYPETraf = 1953653094;
		[global::Android.Runtime.RegisterAttribute ("TYPE_trak")]
		public const int TYPETrak = 1953653099;
		[global::Android.Runtime.RegisterAttribute ("TYPE_trex")]
		public const int TYPETrex = 1953654136;
		[global::Android.Runtime.RegisterAttribute ("TYPE_trun")]
		public const int TYPETrun = 1953658222;
		
		[global::Android.Runtime.RegisterAttribute ("TYPE_uuid")]
		public const int TYPEUuid = 1970628964;

		/// <summary>
		/// Field ID for the Java int field named type. It stays zero until the first get or set
		/// looks it up, then every instance reuses it, because a field ID belongs to the class and
		/// not to one object.
		/// </summary>
		static IntPtr type_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/field[@name='type']"
		[global::Android.Runtime.RegisterAttribute ("type")]
		public int Type {
			// Reads straight from the Java object on every call, so a change made on the Java side
			// is seen at once. Nothing but the field ID is cached in managed memory.
			get {
				if (type_jfieldId == IntPtr.Zero)
					type_jfieldId = JNIEnv.GetFieldID (class_ref, "type", "I");
				return JNIEnv.GetIntField (Handle, type_jfieldId);
			}
			set {
				if (type_jfieldId == IntPtr.Zero)
					type_jfieldId = JNIEnv.GetFieldID (class_ref, "type", "I");
				// Writes through to the Java field immediately, so there is no managed copy to
				// keep in step with Java.
				JNIEnv.SetField (Handle, type_jfieldId, value);
			}
		}

		/// <summary>
		/// FindClass fills java_class_handle on its first call and returns that cached handle
		/// afterwards. Every field and method lookup in Atom resolves against the class returned
		/// here.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/parser/mp4/Atom", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
		/// managed type this wrapper binds. Each subclass overrides both so that the pair names the
		/// wrapper's own class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (Atom); }
		}
		
		/// <summary>
		/// Wraps an existing Java reference; transfer tells whether this wrapper takes ownership of
		/// that reference or leaves it with the caller.
		/// </summary>
		protected Atom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		internal static IntPtr java_class_handle;
		
		/// <summary>
		/// Wrapper for the nested Java container atom. It exposes the child list and end-offset
		/// fields, and looks up a child by its integer type code.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/parser/mp4/Atom$ContainerAtom", DoNotGenerateAcw=true)]
		public sealed class ContainerAtom : Com.Google.Android.Exoplayer.Parser.Mp4.Atom {

			/// <summary>
			/// Each field has its own ID cache, filled on first access against this nested class's
			/// class_ref rather than Atom's.
			/// </summary>
			static IntPtr children_jfieldId;
			static IntPtr endByteOffset_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='ContainerAtom']/field[@name='children']"
			[global::Android.Runtime.RegisterAttribute ("children")]
			public System.Collections.IList Children {
				get {
					if (children_jfieldId == IntPtr.Zero)
						children_jfieldId = JNIEnv.GetFieldID (class_ref, "children", "Ljava/util/ArrayList;");
					// GetObjectField returns a local reference, and TransferLocalRef hands it to
					// the returned list, which then owns and releases it. For that reason nothing
					// here deletes the reference.
					IntPtr __ret = JNIEnv.GetObjectField (Handle, children_jfieldId);
					return JavaList.FromJniHandle (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (children_jfieldId == IntPtr.Zero)
						children_jfieldId = JNIEnv.GetFieldID (class_ref, "children", "Ljava/util/ArrayList;");
					// The managed list is turned into a Java list local reference for the call.
					// After SetField the Java field holds its own reference, so the local one is
					// deleted; in a loop, skipping that step would fill the JNI local reference
					// table.
					IntPtr native_children = JavaList.ToLocalJniHandle (value);
					JNIEnv.SetField (Handle, children_jfieldId, native_children);
					JNIEnv.DeleteLocalRef (native_children);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='ContainerAtom']/field[@name='endByteOffset']"
			[global::Android.Runtime.RegisterAttribute ("endByteOffset")]
			public int EndByteOffset {
				get {
					if (endByteOffset_jfieldId == IntPtr.Zero)
						endByteOffset_jfieldId = JNIEnv.GetFieldID (class_ref, "endByteOffset", "I");
					return JNIEnv.GetIntField (Handle, endByteOffset_jfieldId);
				}
				set {
					if (endByteOffset_jfieldId == IntPtr.Zero)
						endByteOffset_jfieldId = JNIEnv.GetFieldID (class_ref, "endByteOffset", "I");
					JNIEnv.SetField (Handle, endByteOffset_jfieldId, value);
				}
			}
			
			/// <summary>
			/// The new keyword hides Atom.class_ref so that lookups in this class resolve against
			/// the nested Java class. Together with the hidden java_class_handle, it keeps this
			/// class's cached handle apart from Atom's; if the handle were shared, whichever class
			/// was resolved first would fill it and the other would look up members on the wrong
			/// class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/google/android/exoplayer/parser/mp4/Atom$ContainerAtom", ref java_class_handle);
				}
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return typeof (ContainerAtom); }
			}
			
			/// <summary>
			/// Wraps an existing Java container atom reference without creating a new Java object.
			/// </summary>
			internal ContainerAtom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Method ID of the Java (int, int) constructor, cached after the first construction.
			/// </summary>
			static IntPtr id_ctor_II;
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='ContainerAtom']/constructor[@name='Atom.ContainerAtom' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
			[global::Android.Runtime.RegisterAttribute (".ctor", "(II)V", "")]
			public ContainerAtom (int p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a handle is already bound, so that an existing Java object is
				// never replaced by a second one.
				if (Handle != IntPtr.Zero)
					return;

				if (GetType () != typeof (ContainerAtom)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(II)V", new JValue (p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(II)V", new JValue (p0), new JValue (p1));
					return;
				}

				if (id_ctor_II == IntPtr.Zero)
					id_ctor_II = JNIEnv.GetMethodID (class_ref, "<init>", "(II)V");
				// StartCreateInstance allocates the Java object, and SetHandle binds it to this
				// wrapper before FinishCreateInstance runs the Java constructor. This order means
				// the managed peer already exists if that constructor calls back into managed
				// code. The arguments go in the order of the (II)V signature, p0 first and then
				// p1.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_II, new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_II, new JValue (p0), new JValue (p1));
			}
			
			/// <summary>
			/// Method ID for the Java lookup of a container child, cached on first call.
			/// </summary>
			static IntPtr id_getContainerAtomOfType_I;
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='ContainerAtom']/method[@name='getContainerAtomOfType' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.RegisterAttribute ("getContainerAtomOfType", "(I)Lcom/google/android/exoplayer/parser/mp4/Atom$ContainerAtom;", "")]
			public Com.Google.Android.Exoplayer.Parser.Mp4.Atom.ContainerAtom GetContainerAtomOfType (int p0) {
				if (id_getContainerAtomOfType_I == IntPtr.Zero)
					id_getContainerAtomOfType_I = JNIEnv.GetMethodID (class_ref, "getContainerAtomOfType", "(I)Lcom/google/android/exoplayer/parser/mp4/Atom$ContainerAtom;");
				// Calls the Java lookup with the type code and wraps the returned local reference,
				// which TransferLocalRef hands to the wrapper. GetObject yields null when Java
				// returns null, so callers must handle a missing child.
				return Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Parser.Mp4.Atom.ContainerAtom> (JNIEnv.CallObjectMethod  (Handle, id_getContainerAtomOfType_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Method ID for the Java lookup of a leaf child, cached on first call.
			/// </summary>
			static IntPtr id_getLeafAtomOfType_I;
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='ContainerAtom']/method[@name='getLeafAtomOfType' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.RegisterAttribute ("getLeafAtomOfType", "(I)Lcom/google/android/exoplayer/parser/mp4/Atom$LeafAtom;", "")]
			public Com.Google.Android.Exoplayer.Parser.Mp4.Atom.LeafAtom GetLeafAtomOfType (int p0) {
				if (id_getLeafAtomOfType_I == IntPtr.Zero)
					id_getLeafAtomOfType_I = JNIEnv.GetMethodID (class_ref, "getLeafAtomOfType", "(I)Lcom/google/android/exoplayer/parser/mp4/Atom$LeafAtom;");
				// Follows the same pattern as GetContainerAtomOfType but wraps the result as a
				// LeafAtom. The return type in the JNI signature must match the Java method
				// exactly, or the method lookup fails.
				return Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Parser.Mp4.Atom.LeafAtom> (JNIEnv.CallObjectMethod  (Handle, id_getLeafAtomOfType_I, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Wrapper for the nested Java leaf atom, whose one extra field is a ParsableByteArray
		/// named data.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/parser/mp4/Atom$LeafAtom", DoNotGenerateAcw=true)]
		public sealed class LeafAtom : Com.Google.Android.Exoplayer.Parser.Mp4.Atom {
			static IntPtr data_jfieldId;
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='LeafAtom']/field[@name='data']"
			[global::Android.Runtime.RegisterAttribute ("data")]
			public Com.Google.Android.Exoplayer.Parser.Mp4.ParsableByteArray Data {
				get {
					if (data_jfieldId == IntPtr.Zero)
						data_jfieldId = JNIEnv.GetFieldID (class_ref, "data", "Lcom/google/android/exoplayer/parser/mp4/ParsableByteArray;");
					IntPtr __ret = JNIEnv.GetObjectField (Handle, data_jfieldId);
					// Each get makes a fresh JNI call and wraps the local reference it receives. A
					// null Java field comes back as null.
					return Java.Lang.Object.GetObject<Com.Google.Android.Exoplayer.Parser.Mp4.ParsableByteArray> (__ret, JniHandleOwnership.TransferLocalRef);
				}
				set {
					if (data_jfieldId == IntPtr.Zero)
						data_jfieldId = JNIEnv.GetFieldID (class_ref, "data", "Lcom/google/android/exoplayer/parser/mp4/ParsableByteArray;");
					// ToLocalJniHandle gives a local reference to the Java object behind value, or
					// zero for null, which SetField stores as a Java null. The local reference is
					// deleted once the field holds its own.
					IntPtr native_data = JNIEnv.ToLocalJniHandle (value);
					JNIEnv.SetField (Handle, data_jfieldId, native_data);
					JNIEnv.DeleteLocalRef (native_data);
				}
			}
			
			/// <summary>
			/// Hides Atom.class_ref in the same way as ContainerAtom, so that the data field ID and
			/// the constructor ID resolve against the leaf class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/google/android/exoplayer/parser/mp4/Atom$LeafAtom", ref java_class_handle);
				}
			}
			
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return typeof (LeafAtom); }
			}
			
			/// <summary>
			/// Wraps an existing Java leaf atom reference without creating a new Java object.
			/// </summary>
			internal LeafAtom (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			
			internal new static IntPtr java_class_handle;
			/// <summary>
			/// Method ID of the Java (int, ParsableByteArray) constructor, cached after the first
			/// construction.
			/// </summary>
			static IntPtr id_ctor_ILcom_google_android_exoplayer_parser_mp4_ParsableByteArray_;
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='Atom']/class[@name='LeafAtom']/constructor[@name='Atom.LeafAtom' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.google.android.exoplayer.parser.mp4.ParsableByteArray']]"
			[global::Android.Runtime.RegisterAttribute (".ctor", "(ILcom/google/android/exoplayer/parser/mp4/ParsableByteArray;)V", "")]
			public LeafAtom (int p0, Com.Google.Android.Exoplayer.Parser.Mp4.ParsableByteArray p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Returns early when a handle is already bound, so that no second Java object is
				// created for this wrapper.
				if (Handle != IntPtr.Zero)
					return;

				if (GetType () != typeof (LeafAtom)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(ILcom/google/android/exoplayer/parser/mp4/ParsableByteArray;)V", new JValue (p0), new JValue (p1)),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(ILcom/google/android/exoplayer/parser/mp4/ParsableByteArray;)V", new JValue (p0), new JValue (p1));
					return;
				}

				if (id_ctor_ILcom_google_android_exoplayer_parser_mp4_ParsableByteArray_ == IntPtr.Zero)
					id_ctor_ILcom_google_android_exoplayer_parser_mp4_ParsableByteArray_ = JNIEnv.GetMethodID (class_ref, "<init>", "(ILcom/google/android/exoplayer/parser/mp4/ParsableByteArray;)V");
				// Allocates first, binds the handle, and then runs the constructor, as in
				// ContainerAtom. p1 reaches Java as its own Java handle, passed in second position
				// to match the signature.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_ILcom_google_android_exoplayer_parser_mp4_ParsableByteArray_, new JValue (p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_ILcom_google_android_exoplayer_parser_mp4_ParsableByteArray_, new JValue (p0), new JValue (p1));
			}
		}
	}
	
	/// <summary>
	/// Concrete subclass registered against the same Java class as Atom, so a handle to a Java atom
	/// can be wrapped even though Atom cannot be instantiated. It adds nothing beyond the handle
	/// constructor.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/parser/mp4/Atom", DoNotGenerateAcw=true)]
	internal class AtomInvoker : Com.Google.Android.Exoplayer.Parser.Mp4.Atom {
		public AtomInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		
		/// <summary>
		/// Only ThresholdType is overridden. ThresholdClass is inherited from Atom, so it still
		/// resolves the Atom Java class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (AtomInvoker); }
		}
	}
	
	/// <summary>
	/// Wrapper for a Java object with four int fields: duration, flags, sampleDescriptionIndex and
	/// size. Each property reads or writes one of these fields through its own cached field ID.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/google/android/exoplayer/parser/mp4/DefaultSampleValues", DoNotGenerateAcw=true)]
	internal sealed class DefaultSampleValues : Java.Lang.Object {
		/// <summary>
		/// One field ID per property, all resolved against class_ref. A zero value means that
		/// field's lookup has not run yet.
		/// </summary>
		static IntPtr duration_jfieldId;
		static IntPtr flags_jfieldId;
		static IntPtr sampleDescriptionIndex_jfieldId;
		static IntPtr size_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='DefaultSampleValues']/field[@name='duration']"
		[global::Android.Runtime.RegisterAttribute ("duration")]
		public int Duration {
			// Like every getter in this class, this one makes a JNI read on each call, so values
			// set from Java are visible at once.
			get {
				if (duration_jfieldId == IntPtr.Zero)
					duration_jfieldId = JNIEnv.GetFieldID (class_ref, "duration", "I");
				return JNIEnv.GetIntField (Handle, duration_jfieldId);
			}
			set {
				if (duration_jfieldId == IntPtr.Zero)
					duration_jfieldId = JNIEnv.GetFieldID (class_ref, "duration", "I");
				JNIEnv.SetField (Handle, duration_jfieldId, value);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='DefaultSampleValues']/field[@name='flags']"
		[global::Android.Runtime.RegisterAttribute ("flags")]
		public int Flags {
			get {
				if (flags_jfieldId == IntPtr.Zero)
					flags_jfieldId = JNIEnv.GetFieldID (class_ref, "flags", "I");
				return JNIEnv.GetIntField (Handle, flags_jfieldId);
			}
			set {
				if (flags_jfieldId == IntPtr.Zero)
					flags_jfieldId = JNIEnv.GetFieldID (class_ref, "flags", "I");
				JNIEnv.SetField (Handle, flags_jfieldId, value);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='DefaultSampleValues']/field[@name='sampleDescriptionIndex']"
		[global::Android.Runtime.RegisterAttribute ("sampleDescriptionIndex")]
		public int SampleDescriptionIndex {
			get {
				if (sampleDescriptionIndex_jfieldId == IntPtr.Zero)
					sampleDescriptionIndex_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDescriptionIndex", "I");
				return JNIEnv.GetIntField (Handle, sampleDescriptionIndex_jfieldId);
			}
			set {
				if (sampleDescriptionIndex_jfieldId == IntPtr.Zero)
					sampleDescriptionIndex_jfieldId = JNIEnv.GetFieldID (class_ref, "sampleDescriptionIndex", "I");
				JNIEnv.SetField (Handle, sampleDescriptionIndex_jfieldId, value);
			}
		}
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.android.exoplayer.parser.mp4']/class[@name='DefaultSampleValues']/field[@name='size']"
		[global::Android.Runtime.RegisterAttribute ("size")]
		public int Size {
			get {
				if (size_jfieldId == IntPtr.Zero)
					size_jfieldId = JNIEnv.GetFieldID (class_ref, "size", "I");
				return JNIEnv.GetIntField (Handle, size_jfieldId);
			}
			set {
				if (size_jfieldId == IntPtr.Zero)
					size_jfieldId = JNIEnv.GetFieldID (class_ref, "size", "I");
				JNIEnv.SetField (Handle, size_jfieldId, value);
			}
		}
		/// <summary>
		/// Resolves and caches this class's own Java class handle, which is separate from the atom
		/// classes' handles.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/parser/mp4/DefaultSampleValues", ref java_class_handle);
			}
		}
		
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (DefaultSampleValues); }
		}
		
		/// <summary>
		/// Wraps an existing Java reference to a DefaultSampleValues object.
		/// </summary>
		internal DefaultSampleValues (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Method ID of the Java constructor taking four ints, cached after the first construction.
		/// </summary>
		static IntPtr id_ctor_IIII;
		
		/// <summary>
		/// Passes p0 through p3 in order to the (IIII)V constructor; the Java constructor decides
		/// which field each argument fills.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute (".ctor", "(IIII)V", "")]
		public DefaultSampleValues (int p0, int p1, int p2, int p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a handle is already bound, so the existing Java object is kept.
			if (Handle != IntPtr.Zero)
				return;

			if (GetType () != typeof (DefaultSampleValues)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(IIII)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(IIII)V", new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
				return;
			}

			if (id_ctor_IIII == IntPtr.Zero)
				id_ctor_IIII = JNIEnv.GetMethodID (class_ref, "<init>", "(IIII)V");
			// Binds the freshly allocated object before the Java constructor runs, matching the
			// two-step pattern used by the atom constructors.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_IIII, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_IIII, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3));
		}
	}
}
