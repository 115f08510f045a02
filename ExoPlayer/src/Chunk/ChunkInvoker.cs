/*
 * Gives the abstract `Chunk` a concrete type that can be constructed around an existing Java
 * handle; reporting itself as `ThresholdType` keeps `ConsumeStream` on the virtual-call path.
 */
using System;
using Android.Runtime;


namespace Com.Google.Android.Exoplayer.Chunk
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer.chunk']/class[@name='Chunk']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/chunk/Chunk", DoNotGenerateAcw=true)]
	internal class ChunkInvoker : Chunk {

		public ChunkInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (ChunkInvoker); }
		}
	}
}
