/*
 * Declares two managed interfaces that stand for Java types in the chunk package: a chunk source
 * and a format evaluator. Every member carries a Register attribute. Its first argument is the
 * Java member name and its second is the JNI type descriptor. Its third is a connector naming a
 * handler method and the invoker type that holds it, which lets calls cross between managed code
 * and Java. Both interfaces extend IJavaObject and IDisposable, so each implementation holds a
 * Java handle that can be released.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Chunk
{
	[Register ("com/google/android/exoplayer/chunk/ChunkSource", "", "Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker")]
	public interface IChunkSource : IJavaObject, IDisposable
	{
		/// <summary>
		/// Read-only: only a getter is registered, mapped to getError with descriptor
		/// ()Ljava/io/IOException;, so the value comes back as a Java IOException.
		/// </summary>
		Java.IO.IOException Error {
			[Register ("getError", "()Ljava/io/IOException;", "GetGetErrorHandler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
			get;
		}

		Com.Google.Android.Exoplayer.TrackInfo TrackInfo {
			[Register ("getTrackInfo", "()Lcom/google/android/exoplayer/TrackInfo;", "GetGetTrackInfoHandler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
			get;
		}

		/// <summary>
		/// The descriptor (J)V means one Java long in and nothing back. ISampleSource registers a
		/// continueBuffering with (J)Z instead, so the two are separate Java methods despite the
		/// shared name.
		/// </summary>
		[Register ("continueBuffering", "(J)V", "GetContinueBuffering_JHandler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void ContinueBuffering (long p0);

		[Register ("disable", "(Ljava/util/List;)V", "GetDisable_Ljava_util_List_Handler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void Disable (IList<MediaChunk> p0);

		[Register ("enable", "()V", "GetEnableHandler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void Enable ();

		/// <summary>
		/// The descriptor reads as a java.util.List, two longs (JJ) and a ChunkOperationHolder,
		/// with a void result; the IList of MediaChunk crosses to Java as that List.
		/// </summary>
		[Register ("getChunkOperation", "(Ljava/util/List;JJLcom/google/android/exoplayer/chunk/ChunkOperationHolder;)V", "GetGetChunkOperation_Ljava_util_List_JJLcom_google_android_exoplayer_chunk_ChunkOperationHolder_Handler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void GetChunkOperation (IList<MediaChunk> p0, long p1, long p2, ChunkOperationHolder p3);

		[Register ("getMaxVideoDimensions", "(Lcom/google/android/exoplayer/MediaFormat;)V", "GetGetMaxVideoDimensions_Lcom_google_android_exoplayer_MediaFormat_Handler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void GetMaxVideoDimensions (Com.Google.Android.Exoplayer.MediaFormat p0);

		[Register ("onChunkLoadError", "(Lcom/google/android/exoplayer/chunk/Chunk;Ljava/lang/Exception;)V", "GetOnChunkLoadError_Lcom_google_android_exoplayer_chunk_Chunk_Ljava_lang_Exception_Handler:Com.Google.Android.Exoplayer.Chunk.IChunkSourceInvoker, ExoPlayer")]
		void OnChunkLoadError (Chunk p0, Java.Lang.Exception p1);
	}

	[Register ("com/google/android/exoplayer/chunk/FormatEvaluator", "", "Com.Google.Android.Exoplayer.Chunk.IFormatEvaluatorInvoker")]
	public interface IFormatEvaluator : IJavaObject, IDisposable
	{
		[Register ("disable", "()V", "GetDisableHandler:Com.Google.Android.Exoplayer.Chunk.IFormatEvaluatorInvoker, ExoPlayer")]
		void Disable ();

		[Register ("enable", "()V", "GetEnableHandler:Com.Google.Android.Exoplayer.Chunk.IFormatEvaluatorInvoker, ExoPlayer")]
		void Enable ();

		/// <summary>
		/// The descriptor is a List, a long, an array of Format (the [ prefix) and a
		/// FormatEvaluator$Evaluation, returning void. The Java nested type Evaluation is bound
		/// here as FormatEvaluatorEvaluation.
		/// </summary>
		[Register ("evaluate", "(Ljava/util/List;J[Lcom/google/android/exoplayer/chunk/Format;Lcom/google/android/exoplayer/chunk/FormatEvaluator$Evaluation;)V", "GetEvaluate_Ljava_util_List_JarrayLcom_google_android_exoplayer_chunk_Format_Lcom_google_android_exoplayer_chunk_FormatEvaluator_Evaluation_Handler:Com.Google.Android.Exoplayer.Chunk.IFormatEvaluatorInvoker, ExoPlayer")]
		void Evaluate (IList<MediaChunk> p0, long p1, Format[] p2, FormatEvaluatorEvaluation p3);
	}
}
