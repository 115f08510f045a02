/*
 * Declares the managed side of a Java DASH segment index. It has int getters for the first and
 * last segment numbers. Its lookups take an int segment number and return a long time, a long
 * duration or a RangedUri, and one reverse lookup maps a long back to a segment number.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Dash
{
	[Register ("com/google/android/exoplayer/dash/DashSegmentIndex", "", "Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker")]
	public interface IDashSegmentIndex : IJavaObject, IDisposable
	{
		int FirstSegmentNum {
			[Register ("getFirstSegmentNum", "()I", "GetGetFirstSegmentNumHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
			get;
		}

		int LastSegmentNum {
			[Register ("getLastSegmentNum", "()I", "GetGetLastSegmentNumHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
			get;
		}

		[Register ("getDurationUs", "(I)J", "GetGetDurationUs_IHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
		long GetDurationUs (int p0);

		[Register ("getSegmentNum", "(J)I", "GetGetSegmentNum_JHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
		int GetSegmentNum (long p0);

		[Register ("getSegmentUrl", "(I)Lcom/google/android/exoplayer/dash/mpd/RangedUri;", "GetGetSegmentUrl_IHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
		Com.Google.Android.Exoplayer.Dash.Mpd.RangedUri GetSegmentUrl (int p0);

		[Register ("getTimeUs", "(I)J", "GetGetTimeUs_IHandler:Com.Google.Android.Exoplayer.Dash.IDashSegmentIndexInvoker, ExoPlayer")]
		long GetTimeUs (int p0);
	}
}
