/*
 * Gives managed code a concrete type for a Java object of the abstract MediaCodecTrackRenderer
 * class, so that an existing Java instance can be wrapped and its output-buffer method called
 * through JNI. The invoker is built from a raw JNI handle, reports itself as the threshold type,
 * and forwards ProcessOutputBuffer to the Java method, looking up that method's ID once and then
 * reusing it.
 */
using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='MediaCodecTrackRenderer']"
	[global::Android.Runtime.Register ("com/google/android/exoplayer/MediaCodecTrackRenderer", DoNotGenerateAcw=true)]
	internal class MediaCodecTrackRendererInvoker : global::Com.Google.Android.Exoplayer.MediaCodecTrackRenderer {

		/// <summary>
		/// The handle and its ownership mode are passed unchanged to the base constructor, with no
		/// other setup.
		/// </summary>
		public MediaCodecTrackRendererInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override Type ThresholdType {
			get { return typeof (MediaCodecTrackRendererInvoker); }
		}

		/// <summary>
		/// The JNI method ID is cached in a static field, so all instances share it; zero means it
		/// has not yet been looked up.
		/// </summary>
		static IntPtr id_processOutputBuffer_JJLandroid_media_MediaCodec_Ljava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_IZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer']/class[@name='MediaCodecTrackRenderer']/method[@name='processOutputBuffer' and count(parameter)=7 and parameter[1][@type='long'] and parameter[2][@type='long'] and parameter[3][@type='android.media.MediaCodec'] and parameter[4][@type='java.nio.ByteBuffer'] and parameter[5][@type='android.media.MediaCodec.BufferInfo'] and parameter[6][@type='int'] and parameter[7][@type='boolean']]"
		[Register ("processOutputBuffer", "(JJLandroid/media/MediaCodec;Ljava/nio/ByteBuffer;Landroid/media/MediaCodec$BufferInfo;IZ)Z", "GetProcessOutputBuffer_JJLandroid_media_MediaCodec_Ljava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_IZHandler")]
		protected override bool ProcessOutputBuffer (long p0, long p1, global::Android.Media.MediaCodec p2, global::Java.Nio.ByteBuffer p3, global::Android.Media.MediaCodec.BufferInfo p4, int p5, bool p6)
		{
			// The ID is resolved on first use against the class reference and the exact Java
			// signature string.
			if (id_processOutputBuffer_JJLandroid_media_MediaCodec_Ljava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_IZ == IntPtr.Zero)
				id_processOutputBuffer_JJLandroid_media_MediaCodec_Ljava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_IZ = JNIEnv.GetMethodID (class_ref, "processOutputBuffer", "(JJLandroid/media/MediaCodec;Ljava/nio/ByteBuffer;Landroid/media/MediaCodec$BufferInfo;IZ)Z");
			// Each argument is wrapped in a JValue in the order the Java signature gives (long,
			// long, codec, buffer, buffer info, int, boolean), and the Java method's boolean
			// result is returned unchanged.
			return JNIEnv.CallBooleanMethod (Handle, id_processOutputBuffer_JJLandroid_media_MediaCodec_Ljava_nio_ByteBuffer_Landroid_media_MediaCodec_BufferInfo_IZ, new JValue (p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (p4), new JValue (p5), new JValue (p6));
		}

	}
}
