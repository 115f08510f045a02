/*
 * Wraps a Java abstract class so that C# subclasses can act as its implementation, with calls
 * running in both directions across JNI. Java invokes managed code through the handler factories
 * named in each Register attribute: each factory lazily builds and caches a delegate to an n_
 * method, which looks up the managed instance and forwards to the abstract or virtual member.
 * Managed code reaches Java through method IDs that are looked up once and then cached in static
 * fields. The virtual members compare the runtime type with ThresholdType to choose between a
 * virtual and a nonvirtual Java call.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer {
	[Register ("com/google/android/exoplayer/TrackRenderer", DoNotGenerateAcw = true)]
	public abstract class TrackRenderer : Java.Lang.Object, IExoPlayerExoPlayerComponent {
		/// <summary>
		/// Lifecycle state codes returned by State run from -2 to 3, and the two negative codes sit
		/// outside the range used by the ordinary states.
		/// </summary>
		[Register ("STATE_RELEASED")]
		protected const int StateReleased = -2;
		[Register ("UNKNOWN_TIME_US")]
		public const long UnknownTimeUs = -1;
		[Register ("MATCH_LONGEST_US")]
		public const long MatchLongestUs = -2;
		[Register ("END_OF_TRACK_US")]
		public const long EndOfTrackUs = -3;
		[Register ("STATE_IGNORE")]
		protected const int StateIgnore = -1;
		[Register ("STATE_UNPREPARED")]
		protected const int StateUnprepared = 0;
		[Register ("STATE_PREPARED")]
		protected const int StatePrepared = 1;
		[Register ("STATE_ENABLED")]
		protected const int StateEnabled = 2;
		[Register ("STATE_STARTED")]
		protected const int StateStarted = 3;

		/// <summary>
		/// Filled by JNIEnv.FindClass through the ref argument on first use of class_ref and reused
		/// after that, so the class is looked up only once.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor;
		/// <summary>
		/// Each cb_ field caches the delegate its handler factory returns, and each id_ field
		/// caches a Java method ID; all start empty and are set on first use.
		/// </summary>
		static Delegate cb_getBufferedPositionUs;
		static Delegate cb_getCurrentPositionUs;
		static Delegate cb_getDurationUs;
		static Delegate cb_isEnded;
		static Delegate cb_isReady;
		static Delegate cb_isTimeSource;
		static IntPtr id_isTimeSource;
		static IntPtr id_getState;
		static Delegate cb_doPrepare;
		static Delegate cb_doSomeWork_JJ;
		static Delegate cb_handleMessage_ILjava_lang_Object_;
		static IntPtr id_handleMessage_ILjava_lang_Object_;
		static Delegate cb_onDisabled;
		static IntPtr id_onDisabled;
		static Delegate cb_onEnabled_JZ;
		static IntPtr id_onEnabled_JZ;
		static Delegate cb_onReleased;
		static IntPtr id_onReleased;
		static Delegate cb_onStarted;
		static IntPtr id_onStarted;
		static Delegate cb_onStopped;
		static IntPtr id_onStopped;
		static Delegate cb_seekTo_J;

		/// <summary>
		/// The abstract members have no Java call path of their own: Java reaches a subclass's
		/// override only through the matching handler factory and n_ method below.
		/// </summary>
		protected abstract long BufferedPositionUs {
			[Register ("getBufferedPositionUs", "()J", "GetGetBufferedPositionUsHandler")]
			get;
		}

		protected abstract long CurrentPositionUs {
			[Register ("getCurrentPositionUs", "()J", "GetGetCurrentPositionUsHandler")]
			get;
		}

		protected abstract long DurationUs {
			[Register ("getDurationUs", "()J", "GetGetDurationUsHandler")]
			get;
		}

		protected abstract bool IsEnded {
			[Register ("isEnded", "()Z", "GetIsEndedHandler")]
			get;
		}

		protected abstract bool IsReady {
			[Register ("isReady", "()Z", "GetIsReadyHandler")]
			get;
		}

		[Register ("doPrepare", "()I", "GetDoPrepareHandler")]
		protected abstract int DoPrepare ();

		[Register ("doSomeWork", "(JJ)V", "GetDoSomeWork_JJHandler")]
		protected abstract void DoSomeWork (long p0, long p1);

		[Register ("seekTo", "(J)V", "GetSeekTo_JHandler")]
		protected abstract void SeekTo (long p0);

		/// <summary>
		/// Every cached method ID and every nonvirtual call is resolved against this class
		/// reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/android/exoplayer/TrackRenderer", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType together name the point where managed overriding
		/// begins; the virtual members compare GetType() against ThresholdType to choose how to
		/// call Java.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (TrackRenderer); }
		}

		/// <summary>
		/// Used when a Java object already exists and only its managed peer is needed; transfer
		/// states whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected TrackRenderer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public TrackRenderer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle here means the Java side already created the object and is building
			// its managed peer, so creating a second Java instance would be wrong.
			if (Handle != IntPtr.Zero)
				return;

			// For a subclass, the Java instance is created from the subclass's own type, so Java
			// calls to overridden methods come back to the managed overrides. StartCreateInstance
			// returns a local reference, which TransferLocalRef hands to this object.
			if (GetType () != typeof (TrackRenderer)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
				return;
			}

			// Only an exact TrackRenderer instance reaches this point; it uses the base class
			// reference and the cached no-argument constructor ID.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
		}

		/// <summary>
		/// Named in the Register attribute on BufferedPositionUs; the delegate is built on the
		/// first request and the same one is returned after that.
		/// </summary>
		static Delegate GetGetBufferedPositionUsHandler ()
		{
			if (cb_getBufferedPositionUs == null)
				cb_getBufferedPositionUs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetBufferedPositionUs);
			return cb_getBufferedPositionUs;
		}

		/// <summary>
		/// DoNotTransfer resolves the managed peer without taking ownership of the incoming
		/// reference, which Java still owns.
		/// </summary>
		static long n_GetBufferedPositionUs (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BufferedPositionUs;
		}

		static Delegate GetGetCurrentPositionUsHandler ()
		{
			if (cb_getCurrentPositionUs == null)
				cb_getCurrentPositionUs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetCurrentPositionUs);
			return cb_getCurrentPositionUs;
		}

		/// <summary>
		/// Java receives the subclass's CurrentPositionUs value unchanged as the long result.
		/// </summary>
		static long n_GetCurrentPositionUs (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentPositionUs;
		}

		static Delegate GetGetDurationUsHandler ()
		{
			if (cb_getDurationUs == null)
				cb_getDurationUs = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDurationUs);
			return cb_getDurationUs;
		}

		/// <summary>
		/// Java receives the subclass's DurationUs value unchanged as the long result.
		/// </summary>
		static long n_GetDurationUs (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DurationUs;
		}

		static Delegate GetIsEndedHandler ()
		{
			if (cb_isEnded == null)
				cb_isEnded = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsEnded);
			return cb_isEnded;
		}

		/// <summary>
		/// Java receives the subclass's IsEnded value unchanged as the boolean result.
		/// </summary>
		static bool n_IsEnded (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsEnded;
		}

		static Delegate GetIsReadyHandler ()
		{
			if (cb_isReady == null)
				cb_isReady = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsReady);
			return cb_isReady;
		}

		/// <summary>
		/// Java receives the subclass's IsReady value unchanged as the boolean result.
		/// </summary>
		static bool n_IsReady (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsReady;
		}

		static Delegate GetIsTimeSourceHandler ()
		{
			if (cb_isTimeSource == null)
				cb_isTimeSource = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsTimeSource);
			return cb_isTimeSource;
		}

		/// <summary>
		/// Because IsTimeSource is virtual, this dispatches to a subclass override when one exists
		/// and otherwise to the base getter below, which calls Java.
		/// </summary>
		static bool n_IsTimeSource (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsTimeSource;
		}

		protected virtual bool IsTimeSource {
			[Register ("isTimeSource", "()Z", "GetIsTimeSourceHandler")]
			get {
				// On an exact TrackRenderer a virtual Java call is correct. For a subclass, a
				// virtual call from a base.IsTimeSource inside an override would go through Java
				// back into n_IsTimeSource and the override again, looping forever, so the Java
				// base implementation is called nonvirtually instead. The nonvirtual method ID is
				// looked up on every call rather than cached.
				if (id_isTimeSource == IntPtr.Zero)
					id_isTimeSource = JNIEnv.GetMethodID (class_ref, "isTimeSource", "()Z");
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod (Handle, id_isTimeSource);
				return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isTimeSource", "()Z"));
			}
		}

		/// <summary>
		/// Not virtual and has no managed handler, so this always performs a plain virtual Java
		/// call and returns one of the State constants.
		/// </summary>
		protected int State {
			[Register ("getState", "()I", "GetGetStateHandler")]
			get {
				if (id_getState == IntPtr.Zero)
					id_getState = JNIEnv.GetMethodID (class_ref, "getState", "()I");
				return JNIEnv.CallIntMethod (Handle, id_getState);
			}
		}

		static Delegate GetDoPrepareHandler ()
		{
			if (cb_doPrepare == null)
				cb_doPrepare = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DoPrepare);
			return cb_doPrepare;
		}

		/// <summary>
		/// Whatever int the subclass's DoPrepare returns is passed to Java as the result of
		/// doPrepare.
		/// </summary>
		static int n_DoPrepare (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DoPrepare ();
		}

		static Delegate GetDoSomeWork_JJHandler ()
		{
			if (cb_doSomeWork_JJ == null)
				cb_doSomeWork_JJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, long>) n_DoSomeWork_JJ);
			return cb_doSomeWork_JJ;
		}

		/// <summary>
		/// Both longs are forwarded unchanged, in their original order, to the subclass's
		/// DoSomeWork.
		/// </summary>
		static void n_DoSomeWork_JJ (IntPtr jnienv, IntPtr native__this, long p0, long p1)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DoSomeWork (p0, p1);
		}

		static Delegate GetHandleMessage_ILjava_lang_Object_Handler ()
		{
			if (cb_handleMessage_ILjava_lang_Object_ == null)
				cb_handleMessage_ILjava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_HandleMessage_ILjava_lang_Object_);
			return cb_handleMessage_ILjava_lang_Object_;
		}

		/// <summary>
		/// The second argument arrives as a raw reference and is wrapped as a Java.Lang.Object,
		/// again without taking ownership, before the managed HandleMessage is called.
		/// </summary>
		static void n_HandleMessage_ILjava_lang_Object_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object p1 = Java.Lang.Object.GetObject<Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.HandleMessage (p0, p1);
		}

		[Register ("handleMessage", "(ILjava/lang/Object;)V", "GetHandleMessage_ILjava_lang_Object_Handler")]
		public virtual void HandleMessage (int p0, Java.Lang.Object p1)
		{
			// The argument array follows the "(ILjava/lang/Object;)V" signature: index 0 holds the
			// int and index 1 the object. Reordering it would break that match.
			if (id_handleMessage_ILjava_lang_Object_ == IntPtr.Zero)
				id_handleMessage_ILjava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "handleMessage", "(ILjava/lang/Object;)V");
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// The same threshold check as in IsTimeSource keeps a subclass's base.HandleMessage
			// call from re-entering its own override through Java.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_handleMessage_ILjava_lang_Object_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "handleMessage", "(ILjava/lang/Object;)V"), __args);
		}

		static Delegate GetOnDisabledHandler ()
		{
			if (cb_onDisabled == null)
				cb_onDisabled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDisabled);
			return cb_onDisabled;
		}

		/// <summary>
		/// Lets Java's onDisabled reach a managed override; without one it lands on the base
		/// OnDisabled below, which calls into Java.
		/// </summary>
		static void n_OnDisabled (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDisabled ();
		}

		[Register ("onDisabled", "()V", "GetOnDisabledHandler")]
		protected virtual void OnDisabled ()
		{
			// Same virtual or nonvirtual choice as the other virtual members; there are no
			// arguments, so no JValue array is built.
			if (id_onDisabled == IntPtr.Zero)
				id_onDisabled = JNIEnv.GetMethodID (class_ref, "onDisabled", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onDisabled);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onDisabled", "()V"));
		}

		static Delegate GetOnEnabled_JZHandler ()
		{
			if (cb_onEnabled_JZ == null)
				cb_onEnabled_JZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, bool>) n_OnEnabled_JZ);
			return cb_onEnabled_JZ;
		}

		/// <summary>
		/// The long and bool arrive in the "(JZ)V" order and are passed through in that order.
		/// </summary>
		static void n_OnEnabled_JZ (IntPtr jnienv, IntPtr native__this, long p0, bool p1)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnEnabled (p0, p1);
		}

		[Register ("onEnabled", "(JZ)V", "GetOnEnabled_JZHandler")]
		protected virtual void OnEnabled (long p0, bool p1)
		{
			if (id_onEnabled_JZ == IntPtr.Zero)
				id_onEnabled_JZ = JNIEnv.GetMethodID (class_ref, "onEnabled", "(JZ)V");
			// The long goes first and the bool second, matching "(JZ)V"; swapping them would pass
			// values of the wrong types to Java.
			JValue[] __args = new JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onEnabled_JZ, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onEnabled", "(JZ)V"), __args);
		}

		static Delegate GetOnReleasedHandler ()
		{
			if (cb_onReleased == null)
				cb_onReleased = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReleased);
			return cb_onReleased;
		}

		/// <summary>
		/// Forwards Java's onReleased to the managed OnReleased, reaching a subclass override when
		/// one exists.
		/// </summary>
		static void n_OnReleased (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnReleased ();
		}

		[Register ("onReleased", "()V", "GetOnReleasedHandler")]
		protected virtual void OnReleased ()
		{
			// A subclass override that calls base.OnReleased ends up here and takes the nonvirtual
			// branch to reach the Java implementation.
			if (id_onReleased == IntPtr.Zero)
				id_onReleased = JNIEnv.GetMethodID (class_ref, "onReleased", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onReleased);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onReleased", "()V"));
		}

		static Delegate GetOnStartedHandler ()
		{
			if (cb_onStarted == null)
				cb_onStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnStarted);
			return cb_onStarted;
		}

		/// <summary>
		/// Forwards Java's onStarted to the managed OnStarted, reaching a subclass override when
		/// one exists.
		/// </summary>
		static void n_OnStarted (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnStarted ();
		}

		[Register ("onStarted", "()V", "GetOnStartedHandler")]
		protected virtual void OnStarted ()
		{
			// Same pattern as OnStopped: the method ID is cached, and the nonvirtual branch
			// prevents re-entry from a subclass's base call.
			if (id_onStarted == IntPtr.Zero)
				id_onStarted = JNIEnv.GetMethodID (class_ref, "onStarted", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onStarted);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onStarted", "()V"));
		}

		static Delegate GetOnStoppedHandler ()
		{
			if (cb_onStopped == null)
				cb_onStopped = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnStopped);
			return cb_onStopped;
		}

		/// <summary>
		/// Forwards Java's onStopped to the managed OnStopped, reaching a subclass override when
		/// one exists.
		/// </summary>
		static void n_OnStopped (IntPtr jnienv, IntPtr native__this)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnStopped ();
		}

		[Register ("onStopped", "()V", "GetOnStoppedHandler")]
		protected virtual void OnStopped ()
		{
			// For an exact TrackRenderer the cached ID is used in a virtual call; a subclass
			// instead looks up the ID against ThresholdClass on every call.
			if (id_onStopped == IntPtr.Zero)
				id_onStopped = JNIEnv.GetMethodID (class_ref, "onStopped", "()V");
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_onStopped);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onStopped", "()V"));
		}

		/// <summary>
		/// SeekTo is abstract, so this handler is the only route by which Java's seekTo reaches
		/// managed code.
		/// </summary>
		static Delegate GetSeekTo_JHandler ()
		{
			if (cb_seekTo_J == null)
				cb_seekTo_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SeekTo_J);
			return cb_seekTo_J;
		}

		/// <summary>
		/// The target position is passed unchanged to the subclass's SeekTo.
		/// </summary>
		static void n_SeekTo_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			TrackRenderer __this = Java.Lang.Object.GetObject<TrackRenderer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SeekTo (p0);
		}
	}
}
