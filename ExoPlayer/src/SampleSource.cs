/*
 * Holds the Java SampleSource integer codes as managed constants, each tied to the Java field
 * named in its Register attribute; the internal constructor keeps instances and subclasses inside
 * this assembly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Android.Exoplayer {

	[Register ("com/google/android/exoplayer/SampleSource")]
	public abstract class SampleSource
	{
		/// <summary>
		/// The five codes are distinct negative values from -5 to -1.
		/// </summary>
		[Register ("DISCONTINUITY_READ")]
		public const int DiscontinuityRead = -5;

		[Register ("END_OF_STREAM")]
		public const int EndOfStream = -1;

		[Register ("FORMAT_READ")]
		public const int FormatRead = -4;

		[Register ("NOTHING_READ")]
		public const int NothingRead = -2;

		[Register ("SAMPLE_READ")]
		public const int SampleRead = -3;

		internal SampleSource ()
		{
		}
	}

	[Obsolete ("Use the 'SampleSource' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class SampleSourceConsts : SampleSource
	{
			
		/// <summary>
		/// The private constructor means this type can never be instantiated or derived from.
		/// </summary>
		private SampleSourceConsts ()
		{
		}
	}
}
