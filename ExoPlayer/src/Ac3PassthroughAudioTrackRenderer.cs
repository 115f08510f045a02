/*
 * Wraps a Java renderer object so managed code can drive it: each property and method looks up its
 * Java method ID once, caches it in a static field, and forwards the call through JNI on the
 * object's Handle. Construction must finish before any forwarded call, since every call targets
 * Handle. The nested listener types cover both directions of the EventListener callback. The
 * invoker lets managed code call a listener implemented in Java, and its static n_ methods route
 * Java calls onto a managed listener. The implementor is a Java-visible listener that turns each
 * callback into a C# EventHandler call with an EventArgs wrapper.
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

namespace Com.Google.Android.Exoplayer
{
    /// <summary>
    /// DoNotGenerateAcw means no Java callable wrapper is emitted for this type, because the Java
    /// class already exists under the registered name that class_ref looks up.
    /// </summary>
    [Register("com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer", DoNotGenerateAcw = true)]
    public sealed class Ac3PassthroughAudioTrackRenderer : Com.Google.Android.Exoplayer.TrackRenderer
    {
        /// <summary>
        /// JNI signature of the three-argument Java constructor; both construction paths below use
        /// it, so they always target the same Java constructor.
        /// </summary>
        private const string CtorSignature = "(Lcom/google/android/exoplayer/SampleSource;Landroid/os/Handler;Lcom/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer$EventListener;)V";

        [Register("MSG_SET_VOLUME")]
        public const int MsgSetVolume = 1;

        /// <summary>
        /// Filled by JNIEnv.FindClass on the first read of class_ref and reused on every later
        /// read.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Each method ID below starts as IntPtr.Zero, is resolved on first use, and is then shared
        /// by every instance for all later calls.
        /// </summary>
        private static IntPtr id_ctor_Lcom_google_android_exoplayer_SampleSource_Landroid_os_Handler_Lcom_google_android_exoplayer_Ac3PassthroughAudioTrackRenderer_EventListener_;
        private static IntPtr id_getBufferedPositionUs;
        private static IntPtr id_getCurrentPositionUs;
        private static IntPtr id_getDurationUs;
        private static IntPtr id_isEnded;
        private static IntPtr id_isReady;
        private static IntPtr id_doPrepare;
        private static IntPtr id_doSomeWork_JJ;
        private static IntPtr id_seekTo_J;

        internal static IntPtr class_ref
        {
            get { return JNIEnv.FindClass("com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer", ref java_class_handle); }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType give the runtime's Java.Lang.Object machinery this
        /// binding's Java class and managed type.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override Type ThresholdType
        {
            get { return typeof(Ac3PassthroughAudioTrackRenderer); }
        }

        /// <summary>
        /// Wraps a Java reference that already exists; transfer decides whether this wrapper takes
        /// ownership of that reference.
        /// </summary>
        internal Ac3PassthroughAudioTrackRenderer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/google/android/exoplayer/SampleSource;Landroid/os/Handler;Lcom/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer$EventListener;)V", "")]
        public Ac3PassthroughAudioTrackRenderer(ISampleSource p0, Handler p1, Ac3PassthroughAudioTrackRenderer.IEventListener p2) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A nonzero Handle means the Java instance already exists, so returning here avoids
            // creating a second Java object for the same peer.
            if (Handle != IntPtr.Zero)
                return;

            JValue[] args = new JValue[] { new JValue(p0), new JValue(p1), new JValue(p2) };
            // A managed subclass must be created through its own registered Java class so the Java
            // object matches the managed type; the cached constructor ID belongs only to the base
            // Java class.
            if (GetType() != typeof(Ac3PassthroughAudioTrackRenderer))
            {
                // TransferLocalRef hands the local reference from StartCreateInstance to this
                // wrapper, which owns it from then on.
                SetHandle(JNIEnv.StartCreateInstance(GetType(), CtorSignature, args), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance(Handle, CtorSignature, args);
                return;
            }

            // The constructor ID is resolved against class_ref once and then reused for every
            // later direct instance.
            if (id_ctor_Lcom_google_android_exoplayer_SampleSource_Landroid_os_Handler_Lcom_google_android_exoplayer_Ac3PassthroughAudioTrackRenderer_EventListener_ == IntPtr.Zero)
                id_ctor_Lcom_google_android_exoplayer_SampleSource_Landroid_os_Handler_Lcom_google_android_exoplayer_Ac3PassthroughAudioTrackRenderer_EventListener_ = JNIEnv.GetMethodID(class_ref, "<init>", CtorSignature);
            IntPtr ctorId = id_ctor_Lcom_google_android_exoplayer_SampleSource_Landroid_os_Handler_Lcom_google_android_exoplayer_Ac3PassthroughAudioTrackRenderer_EventListener_;
            SetHandle(JNIEnv.StartCreateInstance(class_ref, ctorId, args), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance(Handle, class_ref, ctorId, args);
        }

        protected override long BufferedPositionUs
        {
            [Register("getBufferedPositionUs", "()J", "GetGetBufferedPositionUsHandler")]
            get
            {
                if (id_getBufferedPositionUs == IntPtr.Zero)
                    id_getBufferedPositionUs = JNIEnv.GetMethodID(class_ref, "getBufferedPositionUs", "()J");
                // The value is returned as the Java getter produced it, with no conversion or
                // caching on the managed side.
                return JNIEnv.CallLongMethod(Handle, id_getBufferedPositionUs);
            }
        }

        protected override long CurrentPositionUs
        {
            [Register("getCurrentPositionUs", "()J", "GetGetCurrentPositionUsHandler")]
            get
            {
                if (id_getCurrentPositionUs == IntPtr.Zero)
                    id_getCurrentPositionUs = JNIEnv.GetMethodID(class_ref, "getCurrentPositionUs", "()J");
                return JNIEnv.CallLongMethod(Handle, id_getCurrentPositionUs);
            }
        }

        protected override long DurationUs
        {
            [Register("getDurationUs", "()J", "GetGetDurationUsHandler")]
            get
            {
                if (id_getDurationUs == IntPtr.Zero)
                    id_getDurationUs = JNIEnv.GetMethodID(class_ref, "getDurationUs", "()J");
                return JNIEnv.CallLongMethod(Handle, id_getDurationUs);
            }
        }

        protected override bool IsEnded
        {
            [Register("isEnded", "()Z", "GetIsEndedHandler")]
            get
            {
                if (id_isEnded == IntPtr.Zero)
                    id_isEnded = JNIEnv.GetMethodID(class_ref, "isEnded", "()Z");
                return JNIEnv.CallBooleanMethod(Handle, id_isEnded);
            }
        }

        protected override bool IsReady
        {
            [Register("isReady", "()Z", "GetIsReadyHandler")]
            get
            {
                if (id_isReady == IntPtr.Zero)
                    id_isReady = JNIEnv.GetMethodID(class_ref, "isReady", "()Z");
                return JNIEnv.CallBooleanMethod(Handle, id_isReady);
            }
        }

        [Register("doPrepare", "()I", "")]
        protected override int DoPrepare()
        {
            if (id_doPrepare == IntPtr.Zero)
                id_doPrepare = JNIEnv.GetMethodID(class_ref, "doPrepare", "()I");
            return JNIEnv.CallIntMethod(Handle, id_doPrepare);
        }

        [Register("doSomeWork", "(JJ)V", "")]
        protected override void DoSomeWork(long p0, long p1)
        {
            if (id_doSomeWork_JJ == IntPtr.Zero)
                id_doSomeWork_JJ = JNIEnv.GetMethodID(class_ref, "doSomeWork", "(JJ)V");
            // Arguments are packed as JValues in the order the (JJ)V signature lists them, so p0
            // and p1 must not be swapped.
            JValue[] args = new JValue[] { new JValue(p0), new JValue(p1) };
            JNIEnv.CallVoidMethod(Handle, id_doSomeWork_JJ, args);
        }

        [Register("seekTo", "(J)V", "")]
        protected override void SeekTo(long p0)
        {
            if (id_seekTo_J == IntPtr.Zero)
                id_seekTo_J = JNIEnv.GetMethodID(class_ref, "seekTo", "(J)V");
            JValue[] args = new JValue[] { new JValue(p0) };
            JNIEnv.CallVoidMethod(Handle, id_seekTo_J, args);
        }

        /// <summary>
        /// Managed view of a Java object that implements EventListener. The runtime picks it
        /// through the interface's Register attribute whenever a Java listener crosses into C#.
        /// </summary>
        [Register("com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer$EventListener", DoNotGenerateAcw = true)]
        internal class IEventListenerInvoker : Java.Lang.Object, Ac3PassthroughAudioTrackRenderer.IEventListener
        {
            /// <summary>
            /// Resolved once when the type initializes; only Validate uses it, to check incoming
            /// handles.
            /// </summary>
            private static IntPtr java_class_ref = JNIEnv.FindClass("com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer$EventListener");

            /// <summary>
            /// Global reference to the runtime class of the wrapped object. Method IDs are looked
            /// up on that actual class, and the field is per instance because different listeners
            /// can have different classes.
            /// </summary>
            private IntPtr class_ref;
            /// <summary>
            /// Static delegates created lazily by the matching Get...Handler methods and kept alive
            /// so the native bindings that point to them stay valid.
            /// </summary>
            private static Delegate cb_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_;
            private IntPtr id_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_;
            private static Delegate cb_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_;
            private IntPtr id_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_;

            public static Ac3PassthroughAudioTrackRenderer.IEventListener GetObject(IntPtr handle, JniHandleOwnership transfer)
            {
                return Java.Lang.Object.GetObject<Ac3PassthroughAudioTrackRenderer.IEventListener>(handle, transfer);
            }

            /// <summary>
            /// Throws InvalidCastException before the base constructor takes the handle, so an
            /// invoker never wraps an object that is not an EventListener.
            /// </summary>
            private static IntPtr Validate(IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                    throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance(handle), "com.google.android.exoplayer.Ac3PassthroughAudioTrackRenderer.EventListener"));
                return handle;
            }

            /// <summary>
            /// Releases the global class reference exactly once; zeroing it makes a repeated
            /// Dispose skip the delete.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef(class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose(disposing);
            }

            /// <summary>
            /// A global reference is taken to the object's class and the temporary local reference
            /// is dropped straight away, so only the global one outlives the constructor.
            /// </summary>
            public IEventListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
            {
                IntPtr localRef = JNIEnv.GetObjectClass(Handle);
                class_ref = JNIEnv.NewGlobalRef(localRef);
                JNIEnv.DeleteLocalRef(localRef);
            }

            protected override IntPtr ThresholdClass
            {
                get { return class_ref; }
            }

            protected override Type ThresholdType
            {
                get { return typeof(Ac3PassthroughAudioTrackRenderer.IEventListenerInvoker); }
            }

            /// <summary>
            /// Named in the interface method's Register attribute; the runtime calls it to get the
            /// delegate it binds to the Java native callback.
            /// </summary>
            private static Delegate GetOnAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_Handler()
            {
                if (cb_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_ == null)
                    cb_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_));
                return cb_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_;
            }

            /// <summary>
            /// Entry point for Java calls. Both references belong to the Java caller, hence
            /// DoNotTransfer, and the call goes to whatever managed listener is found for
            /// native__this.
            /// </summary>
            private static void n_OnAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                Ac3PassthroughAudioTrackRenderer.IEventListener listener = Java.Lang.Object.GetObject<Ac3PassthroughAudioTrackRenderer.IEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                AudioTrack.InitializationException error = Java.Lang.Object.GetObject<AudioTrack.InitializationException>(native_p0, JniHandleOwnership.DoNotTransfer);
                listener.OnAudioTrackInitializationError(error);
            }

            /// <summary>
            /// Calls the Java listener's method with p0 packed as the single argument.
            /// </summary>
            public void OnAudioTrackInitializationError(AudioTrack.InitializationException p0)
            {
                if (id_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_ == IntPtr.Zero)
                    id_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_ = JNIEnv.GetMethodID(class_ref, "onAudioTrackInitializationError", "(Lcom/google/android/exoplayer/audio/AudioTrack$InitializationException;)V");
                JValue[] args = new JValue[] { new JValue(p0) };
                JNIEnv.CallVoidMethod(Handle, id_onAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_, args);
            }

            /// <summary>
            /// Same lazy pattern as the initialization-error handler: the delegate is created on
            /// first request and then cached.
            /// </summary>
            private static Delegate GetOnAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_Handler()
            {
                if (cb_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_ == null)
                    cb_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_OnAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_));
                return cb_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_;
            }

            /// <summary>
            /// Forwards a Java write-error callback to the managed listener for native__this,
            /// without taking ownership of either reference.
            /// </summary>
            private static void n_OnAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                Ac3PassthroughAudioTrackRenderer.IEventListener listener = Java.Lang.Object.GetObject<Ac3PassthroughAudioTrackRenderer.IEventListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                AudioTrack.WriteException error = Java.Lang.Object.GetObject<AudioTrack.WriteException>(native_p0, JniHandleOwnership.DoNotTransfer);
                listener.OnAudioTrackWriteError(error);
            }

            public void OnAudioTrackWriteError(AudioTrack.WriteException p0)
            {
                if (id_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_ == IntPtr.Zero)
                    id_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_ = JNIEnv.GetMethodID(class_ref, "onAudioTrackWriteError", "(Lcom/google/android/exoplayer/audio/AudioTrack$WriteException;)V");
                JValue[] args = new JValue[] { new JValue(p0) };
                JNIEnv.CallVoidMethod(Handle, id_onAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_, args);
            }
        }

        /// <summary>
        /// Carries the initialization exception to handlers subscribed through the implementor.
        /// </summary>
        public class AudioTrackInitializationErrorEventArgs : EventArgs
        {
            private AudioTrack.InitializationException p0;

            public AudioTrackInitializationErrorEventArgs(AudioTrack.InitializationException p0)
            {
                this.p0 = p0;
            }

            public AudioTrack.InitializationException P0
            {
                get { return p0; }
            }
        }

        /// <summary>
        /// Carries the write exception to handlers subscribed through the implementor.
        /// </summary>
        public class AudioTrackWriteErrorEventArgs : EventArgs
        {
            private AudioTrack.WriteException p0;

            public AudioTrackWriteErrorEventArgs(AudioTrack.WriteException p0)
            {
                this.p0 = p0;
            }

            public AudioTrack.WriteException P0
            {
                get { return p0; }
            }
        }

        /// <summary>
        /// Java-visible listener whose callbacks raise plain C# event handlers; its Java class is
        /// registered under the mono/ package name.
        /// </summary>
        [Register("mono/com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer_EventListenerImplementor")]
        internal sealed class IEventListenerImplementor : Java.Lang.Object, Ac3PassthroughAudioTrackRenderer.IEventListener
        {
            /// <summary>
            /// Passed as the sender argument to every handler call, so subscribers see this object
            /// rather than the implementor.
            /// </summary>
            private object sender;

            public EventHandler<Ac3PassthroughAudioTrackRenderer.AudioTrackInitializationErrorEventArgs> OnAudioTrackInitializationErrorHandler;
            public EventHandler<Ac3PassthroughAudioTrackRenderer.AudioTrackWriteErrorEventArgs> OnAudioTrackWriteErrorHandler;

            /// <summary>
            /// Creates the Java peer through its no-argument constructor before storing sender, so
            /// the peer exists before any callback can arrive.
            /// </summary>
            public IEventListenerImplementor(object sender)
                : base(JNIEnv.StartCreateInstance("mono/com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer_EventListenerImplementor", "()V", new JValue[0]), JniHandleOwnership.TransferLocalRef)
            {
                JNIEnv.FinishCreateInstance(Handle, "()V", new JValue[0]);
                this.sender = sender;
            }

            public void OnAudioTrackInitializationError(AudioTrack.InitializationException p0)
            {
                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot leave a null to invoke.
                EventHandler<Ac3PassthroughAudioTrackRenderer.AudioTrackInitializationErrorEventArgs> handler = OnAudioTrackInitializationErrorHandler;
                if (handler != null)
                    handler(sender, new Ac3PassthroughAudioTrackRenderer.AudioTrackInitializationErrorEventArgs(p0));
            }

            public void OnAudioTrackWriteError(AudioTrack.WriteException p0)
            {
                // Same pattern as above; with no subscriber the callback is ignored.
                EventHandler<Ac3PassthroughAudioTrackRenderer.AudioTrackWriteErrorEventArgs> handler = OnAudioTrackWriteErrorHandler;
                if (handler != null)
                    handler(sender, new Ac3PassthroughAudioTrackRenderer.AudioTrackWriteErrorEventArgs(p0));
            }

            /// <summary>
            /// True when neither handler field has a subscriber, which lets a caller tell that the
            /// implementor no longer serves any handler.
            /// </summary>
            internal static bool __IsEmpty(Ac3PassthroughAudioTrackRenderer.IEventListenerImplementor value)
            {
                return value.OnAudioTrackInitializationErrorHandler == null && value.OnAudioTrackWriteErrorHandler == null;
            }
        }

        /// <summary>
        /// The third Register argument names the invoker type the runtime uses to wrap Java
        /// implementations of this interface.
        /// </summary>
        [Register("com/google/android/exoplayer/Ac3PassthroughAudioTrackRenderer$EventListener", "", "Com.Google.Android.Exoplayer.Ac3PassthroughAudioTrackRenderer/IEventListenerInvoker")]
        public interface IEventListener : IJavaObject
        {
            [Register("onAudioTrackInitializationError", "(Lcom/google/android/exoplayer/audio/AudioTrack$InitializationException;)V", "GetOnAudioTrackInitializationError_Lcom_google_android_exoplayer_audio_AudioTrack_InitializationException_Handler:Com.Google.Android.Exoplayer.Ac3PassthroughAudioTrackRenderer/IEventListenerInvoker, ExoPlayer")]
            void OnAudioTrackInitializationError(AudioTrack.InitializationException p0);

            [Register("onAudioTrackWriteError", "(Lcom/google/android/exoplayer/audio/AudioTrack$WriteException;)V", "GetOnAudioTrackWriteError_Lcom_google_android_exoplayer_audio_AudioTrack_WriteException_Handler:Com.Google.Android.Exoplayer.Ac3PassthroughAudioTrackRenderer/IEventListenerInvoker, ExoPlayer")]
            void OnAudioTrackWriteError(AudioTrack.WriteException p0);
        }
    }
}
