/*
 * Declares managed interfaces for Java player, player component, player listener, load control and
 * sample source types, each tied to its Java counterpart by Register attributes. The player
 * interface links three of them: AddListener and RemoveListener take the listener type, and
 * SendMessage and BlockingSendMessage take the component type. ILoadControl and ISampleSource
 * stand on their own here. Every interface extends IJavaObject and IDisposable, so implementations
 * hold a Java handle. Java nested types such as ExoPlayer$Listener are named by joining the outer
 * and inner names.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
	[Register ("com/google/android/exoplayer/ExoPlayer", "", "Com.Google.Android.Exoplayer.IExoPlayerInvoker")]
	public interface IExoPlayer : IJavaObject, IDisposable
	{
		int BufferedPercentage {
			[Register ("getBufferedPercentage", "()I", "GetGetBufferedPercentageHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		long BufferedPosition {
			[Register ("getBufferedPosition", "()J", "GetGetBufferedPositionHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		long CurrentPosition {
			[Register ("getCurrentPosition", "()J", "GetGetCurrentPositionHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		long Duration {
			[Register ("getDuration", "()J", "GetGetDurationHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		bool IsPlayWhenReadyCommitted {
			[Register ("isPlayWhenReadyCommitted", "()Z", "GetIsPlayWhenReadyCommittedHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		/// <summary>
		/// Read-write: the getter and setter are registered separately, to getPlayWhenReady with
		/// ()Z and setPlayWhenReady with (Z)V, so each side goes through its own handler.
		/// </summary>
		bool PlayWhenReady {
			[Register ("getPlayWhenReady", "()Z", "GetGetPlayWhenReadyHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
			[Register ("setPlayWhenReady", "(Z)V", "GetSetPlayWhenReady_ZHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			set;
		}

		/// <summary>
		/// The global:: prefix is required: inside namespace Com.Google.Android.Exoplayer, a bare
		/// Android.OS would resolve to Com.Google.Android and fail to find the platform Looper.
		/// </summary>
		global::Android.OS.Looper PlaybackLooper {
			[Register ("getPlaybackLooper", "()Landroid/os/Looper;", "GetGetPlaybackLooperHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		int PlaybackState {
			[Register ("getPlaybackState", "()I", "GetGetPlaybackStateHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
			get;
		}

		[Register ("addListener", "(Lcom/google/android/exoplayer/ExoPlayer$Listener;)V", "GetAddListener_Lcom_google_android_exoplayer_ExoPlayer_Listener_Handler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void AddListener (IExoPlayerListener p0);

		/// <summary>
		/// BlockingSendMessage and SendMessage share one descriptor (component, int, Object, void)
		/// and differ only in the Java method they name.
		/// </summary>
		[Register ("blockingSendMessage", "(Lcom/google/android/exoplayer/ExoPlayer$ExoPlayerComponent;ILjava/lang/Object;)V", "GetBlockingSendMessage_Lcom_google_android_exoplayer_ExoPlayer_ExoPlayerComponent_ILjava_lang_Object_Handler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void BlockingSendMessage (IExoPlayerExoPlayerComponent p0, int p1, Java.Lang.Object p2);

		/// <summary>
		/// GetRendererEnabled (I)Z and SetRendererEnabled (IZ)V both take an int renderer index as
		/// their first argument.
		/// </summary>
		[Register ("getRendererEnabled", "(I)Z", "GetGetRendererEnabled_IHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		bool GetRendererEnabled (int p0);

		/// <summary>
		/// Declared params so callers can list renderers inline; the array crosses to Java as
		/// TrackRenderer[] per the [Lcom/google/android/exoplayer/TrackRenderer; descriptor.
		/// </summary>
		[Register ("prepare", "([Lcom/google/android/exoplayer/TrackRenderer;)V", "GetPrepare_arrayLcom_google_android_exoplayer_TrackRenderer_Handler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void Prepare (params TrackRenderer[] p0);

		[Register ("release", "()V", "GetReleaseHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void Release ();

		[Register ("removeListener", "(Lcom/google/android/exoplayer/ExoPlayer$Listener;)V", "GetRemoveListener_Lcom_google_android_exoplayer_ExoPlayer_Listener_Handler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void RemoveListener (IExoPlayerListener p0);

		[Register ("seekTo", "(J)V", "GetSeekTo_JHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void SeekTo (long p0);

		[Register ("sendMessage", "(Lcom/google/android/exoplayer/ExoPlayer$ExoPlayerComponent;ILjava/lang/Object;)V", "GetSendMessage_Lcom_google_android_exoplayer_ExoPlayer_ExoPlayerComponent_ILjava_lang_Object_Handler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void SendMessage (IExoPlayerExoPlayerComponent p0, int p1, Java.Lang.Object p2);

		[Register ("setRendererEnabled", "(IZ)V", "GetSetRendererEnabled_IZHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void SetRendererEnabled (int p0, bool p1);

		[Register ("stop", "()V", "GetStopHandler:Com.Google.Android.Exoplayer.IExoPlayerInvoker, ExoPlayer")]
		void Stop ();
	}

	/// <summary>
	/// Java's ExoPlayer$ExoPlayerComponent drops the $ and becomes IExoPlayerExoPlayerComponent.
	/// HandleMessage's (ILjava/lang/Object;)V takes the same int and Object that SendMessage and
	/// BlockingSendMessage pass alongside the component.
	/// </summary>
	[Register ("com/google/android/exoplayer/ExoPlayer$ExoPlayerComponent", "", "Com.Google.Android.Exoplayer.IExoPlayerExoPlayerComponentInvoker")]
	public interface IExoPlayerExoPlayerComponent : IJavaObject, IDisposable
	{
		[Register ("handleMessage", "(ILjava/lang/Object;)V", "GetHandleMessage_ILjava_lang_Object_Handler:Com.Google.Android.Exoplayer.IExoPlayerExoPlayerComponentInvoker, ExoPlayer")]
		void HandleMessage (int p0, Java.Lang.Object p1);
	}

	/// <summary>
	/// OnPlayerStateChanged has descriptor (ZI), a boolean then an int. These are the same Java
	/// types that PlayWhenReady and PlaybackState return.
	/// </summary>
	[Register ("com/google/android/exoplayer/ExoPlayer$Listener", "", "Com.Google.Android.Exoplayer.IExoPlayerListenerInvoker")]
	public interface IExoPlayerListener : IJavaObject, IDisposable
	{
		[Register ("onPlayWhenReadyCommitted", "()V", "GetOnPlayWhenReadyCommittedHandler:Com.Google.Android.Exoplayer.IExoPlayerListenerInvoker, ExoPlayer")]
		void OnPlayWhenReadyCommitted ();

		[Register ("onPlayerError", "(Lcom/google/android/exoplayer/ExoPlaybackException;)V", "GetOnPlayerError_Lcom_google_android_exoplayer_ExoPlaybackException_Handler:Com.Google.Android.Exoplayer.IExoPlayerListenerInvoker, ExoPlayer")]
		void OnPlayerError (ExoPlaybackException p0);

		[Register ("onPlayerStateChanged", "(ZI)V", "GetOnPlayerStateChanged_ZIHandler:Com.Google.Android.Exoplayer.IExoPlayerListenerInvoker, ExoPlayer")]
		void OnPlayerStateChanged (bool p0, int p1);
	}

	/// <summary>
	/// Register, Unregister and Update all take a Java.Lang.Object as their first argument, so the
	/// same object is passed to each of them.
	/// </summary>
	[Register ("com/google/android/exoplayer/LoadControl", "", "Com.Google.Android.Exoplayer.ILoadControlInvoker")]
	public interface ILoadControl : IJavaObject, IDisposable
	{
		Com.Google.Android.Exoplayer.Upstream.IAllocator Allocator {
			[Register ("getAllocator", "()Lcom/google/android/exoplayer/upstream/Allocator;", "GetGetAllocatorHandler:Com.Google.Android.Exoplayer.ILoadControlInvoker, ExoPlayer")]
			get;
		}

		[Register ("register", "(Ljava/lang/Object;I)V", "GetRegister_Ljava_lang_Object_IHandler:Com.Google.Android.Exoplayer.ILoadControlInvoker, ExoPlayer")]
		void Register (Java.Lang.Object p0, int p1);

		[Register ("trimAllocator", "()V", "GetTrimAllocatorHandler:Com.Google.Android.Exoplayer.ILoadControlInvoker, ExoPlayer")]
		void TrimAllocator ();

		[Register ("unregister", "(Ljava/lang/Object;)V", "GetUnregister_Ljava_lang_Object_Handler:Com.Google.Android.Exoplayer.ILoadControlInvoker, ExoPlayer")]
		void Unregister (Java.Lang.Object p0);

		/// <summary>
		/// The descriptor (Ljava/lang/Object;JJZZ)Z reads as an Object, two longs and two booleans,
		/// with a boolean result.
		/// </summary>
		[Register ("update", "(Ljava/lang/Object;JJZZ)Z", "GetUpdate_Ljava_lang_Object_JJZZHandler:Com.Google.Android.Exoplayer.ILoadControlInvoker, ExoPlayer")]
		bool Update (Java.Lang.Object p0, long p1, long p2, bool p3, bool p4);
	}

	[Register ("com/google/android/exoplayer/SampleSource", "", "Com.Google.Android.Exoplayer.ISampleSourceInvoker")]
	public interface ISampleSource : IJavaObject, IDisposable
	{
		long BufferedPositionUs {
			[Register ("getBufferedPositionUs", "()J", "GetGetBufferedPositionUsHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
			get;
		}

		int TrackCount {
			[Register ("getTrackCount", "()I", "GetGetTrackCountHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
			get;
		}

		[Register ("continueBuffering", "(J)Z", "GetContinueBuffering_JHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		bool ContinueBuffering (long p0);

		[Register ("disable", "(I)V", "GetDisable_IHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		void Disable (int p0);

		/// <summary>
		/// Enable (IJ)V takes an int and a long, while Disable (I)V takes only the int.
		/// </summary>
		[Register ("enable", "(IJ)V", "GetEnable_IJHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		void Enable (int p0, long p1);

		[Register ("getTrackInfo", "(I)Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfo_IHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		TrackInfo GetTrackInfo (int p0);

		[Register ("prepare", "()Z", "GetPrepareHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		bool Prepare ();

		[Register ("readData", "(IJLcom/google/android/exoplayer/MediaFormatHolder;Lcom/google/android/exoplayer/SampleHolder;Z)I", "GetReadData_IJLcom_google_android_exoplayer_MediaFormatHolder_Lcom_google_android_exoplayer_SampleHolder_ZHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		int ReadData (int p0, long p1, MediaFormatHolder p2, SampleHolder p3, bool p4);

		[Register ("release", "()V", "GetReleaseHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		void Release ();

		[Register ("seekToUs", "(J)V", "GetSeekToUs_JHandler:Com.Google.Android.Exoplayer.ISampleSourceInvoker, ExoPlayer")]
		void SeekToUs (long p0);
	}
}
