/*
 * Wraps a Java AudioCapabilities object. The constructor passes an int array and an int to the
 * Java constructor, and the getter and the three supports methods forward through JNI using method
 * IDs looked up once and cached in static fields.
 */
using System;
using Android.Runtime;
using Android.Content;
using Android.Views;
using Com.Google.Android.Exoplayer;
using Com.Google.Android.Exoplayer.Upstream;
using Com.Google.Android.Exoplayer.Audio;
using Com.Google.Android.Exoplayer.Chunk;
using Com.Google.Android.Exoplayer.Text;
using Com.Google.Android.Exoplayer.Util;
using Android.OS;

namespace Com.Google.Android.Exoplayer.Audio
{
    [Register("com/google/android/exoplayer/audio/AudioCapabilities", DoNotGenerateAcw = true)]
    public sealed class AudioCapabilities : Java.Lang.Object
    {
        internal static IntPtr java_class_handle;
        private static IntPtr id_ctor_arrayII;
        private static IntPtr id_getMaxChannelCount;
        private static IntPtr id_supportsAc3;
        private static IntPtr id_supportsEAc3;
        private static IntPtr id_supportsPcm;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/google/android/exoplayer/audio/AudioCapabilities", ref java_class_handle); }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(AudioCapabilities); }
        }

        internal AudioCapabilities(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "([II)V", "")]
        public AudioCapabilities(int[] p0, int p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means the Java peer already exists, so no second Java object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            // The managed array is copied into a new Java int array; this local reference is what
            // the Java constructor receives.
            IntPtr nativeEncodings = JNIEnv.NewArray(p0);
            JValue[] args = new JValue[] { new JValue(nativeEncodings), new JValue(p1) };
            // A managed subclass is created through its own Java class; only a direct instance
            // uses the cached ([II)V constructor ID.
            if (GetType() != typeof(AudioCapabilities))
            {
                SetHandle(JNIEnv.StartCreateInstance(GetType(), "([II)V", args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, "([II)V", args);
            }
            else
            {
                if (id_ctor_arrayII == IntPtr.Zero)
                    id_ctor_arrayII = JNIEnv.GetMethodID(class_ref, "<init>", "([II)V");
                SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor_arrayII, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_arrayII, args);
            }

            // After construction the Java array's contents are copied back into p0, so changes
            // made by the Java constructor reach the caller, and the local array reference is then
            // released.
            if (p0 != null)
            {
                JNIEnv.CopyArray(nativeEncodings, p0);
                JNIEnv.DeleteLocalRef(nativeEncodings);
            }
        }

        public int MaxChannelCount
        {
            [Register("getMaxChannelCount", "()I", "GetGetMaxChannelCountHandler")]
            get
            {
                if (id_getMaxChannelCount == IntPtr.Zero)
                    id_getMaxChannelCount = JNIEnv.GetMethodID(class_ref, "getMaxChannelCount", "()I");
                // Returns the Java getter's int unchanged.
                return JNIEnv.CallIntMethod(Handle, id_getMaxChannelCount);
            }
        }

        [Register("supportsAc3", "()Z", "")]
        public bool SupportsAc3()
        {
            if (id_supportsAc3 == IntPtr.Zero)
                id_supportsAc3 = JNIEnv.GetMethodID(class_ref, "supportsAc3", "()Z");
            return JNIEnv.CallBooleanMethod(Handle, id_supportsAc3);
        }

        [Register("supportsEAc3", "()Z", "")]
        public bool SupportsEAc3()
        {
            if (id_supportsEAc3 == IntPtr.Zero)
                id_supportsEAc3 = JNIEnv.GetMethodID(class_ref, "supportsEAc3", "()Z");
            return JNIEnv.CallBooleanMethod(Handle, id_supportsEAc3);
        }

        [Register("supportsPcm", "()Z", "")]
        public bool SupportsPcm()
        {
            if (id_supportsPcm == IntPtr.Zero)
                id_supportsPcm = JNIEnv.GetMethodID(class_ref, "supportsPcm", "()Z");
            return JNIEnv.CallBooleanMethod(Handle, id_supportsPcm);
        }
    }
}
