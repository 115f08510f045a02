/*
 * Declares the managed view of ExoPlayer's Java Extractor interface, through which C# code reads
 * media samples and container metadata. As in the other binding interfaces, each Register
 * attribute pairs a Java method name and JNI descriptor with a connector naming a handler on
 * IExtractorInvoker in the ExoPlayer assembly. Read takes a non-blocking input stream and a
 * SampleHolder and returns an int. SeekTo takes a long and a boolean and returns a boolean.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']"
	[Register ("com/google/android/exoplayer/parser/Extractor", "", "Com.Google.Android.Exoplayer.Parser.IExtractorInvoker")]
	public interface IExtractor : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='getFormat' and count(parameter)=0]"
		MediaFormat Format {
			// Maps to getFormat with descriptor ()Lcom/google/android/exoplayer/MediaFormat;, so
			// the value is ExoPlayer's own MediaFormat binding, not Android.Media.MediaFormat.
			[Register ("getFormat", "()Lcom/google/android/exoplayer/MediaFormat;", "GetGetFormatHandler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='hasRelativeIndexOffsets' and count(parameter)=0]"
		bool HasRelativeIndexOffsets {
			// Exposed as a property because the Java method is a no-argument getter with
			// descriptor ()Z; there is no setter to register.
			[Register ("hasRelativeIndexOffsets", "()Z", "GetHasRelativeIndexOffsetsHandler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='getIndex' and count(parameter)=0]"
		SegmentIndex Index {
			// Returns the ExoPlayer SegmentIndex binding from the parser package, per the
			// descriptor ()Lcom/google/android/exoplayer/parser/SegmentIndex;.
			[Register ("getIndex", "()Lcom/google/android/exoplayer/parser/SegmentIndex;", "GetGetIndexHandler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='getPsshInfo' and count(parameter)=0]"
		System.Collections.Generic.IDictionary<Java.Util.UUID, byte[]> PsshInfo {
			// The Java method returns a raw java.util.Map (descriptor ()Ljava/util/Map;), which
			// this binding presents as IDictionary<Java.Util.UUID, byte[]>. That is the same type
			// IDrmSessionManager.Open accepts as its first argument.
			[Register ("getPsshInfo", "()Ljava/util/Map;", "GetGetPsshInfoHandler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='read' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream'] and parameter[2][@type='com.google.android.exoplayer.SampleHolder']]"
		[Register ("read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Lcom/google/android/exoplayer/SampleHolder;)I", "GetRead_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Lcom_google_android_exoplayer_SampleHolder_Handler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")]
		int Read (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, SampleHolder p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser']/interface[@name='Extractor']/method[@name='seekTo' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='boolean']]"
		[Register ("seekTo", "(JZ)Z", "GetSeekTo_JZHandler:Com.Google.Android.Exoplayer.Parser.IExtractorInvoker, ExoPlayer")]
		bool SeekTo (long p0, bool p1);

	}
}
