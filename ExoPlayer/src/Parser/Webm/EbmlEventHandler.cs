using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Webm
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']"
	[Register ("com/google/android/exoplayer/parser/webm/EbmlEventHandler", "", "Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker")]
	internal interface IEbmlEventHandler : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='getElementType' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getElementType", "(I)I", "GetGetElementType_IHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		int GetElementType (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onBinaryElement' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream']]"
		[Register ("onBinaryElement", "(IJIILcom/google/android/exoplayer/upstream/NonBlockingInputStream;)Z", "GetOnBinaryElement_IJIILcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		bool OnBinaryElement (int p0, long p1, int p2, int p3, Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onFloatElement' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='double']]"
		[Register ("onFloatElement", "(ID)V", "GetOnFloatElement_IDHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		void OnFloatElement (int p0, double p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onIntegerElement' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
		[Register ("onIntegerElement", "(IJ)V", "GetOnIntegerElement_IJHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		void OnIntegerElement (int p0, long p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onMasterElementEnd' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onMasterElementEnd", "(I)V", "GetOnMasterElementEnd_IHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		void OnMasterElementEnd (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onMasterElementStart' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='long'] and parameter[3][@type='int'] and parameter[4][@type='long']]"
		[Register ("onMasterElementStart", "(IJIJ)V", "GetOnMasterElementStart_IJIJHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		void OnMasterElementStart (int p0, long p1, int p2, long p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlEventHandler']/method[@name='onStringElement' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onStringElement", "(ILjava/lang/String;)V", "GetOnStringElement_ILjava_lang_String_Handler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlEventHandlerInvoker, ExoPlayer")]
		void OnStringElement (int p0, string p1);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']"
	[Register ("com/google/android/exoplayer/parser/webm/EbmlReader", "", "Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker")]
	internal interface IEbmlReader : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='getBytesRead' and count(parameter)=0]"
		long BytesRead {
			// "()J" makes the count a Java long, so positions beyond int.MaxValue fit. The
			// interface is internal, so only this assembly can bind to it.
			[Register ("getBytesRead", "()J", "GetGetBytesReadHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='read' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream']]"
		[Register ("read", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)I", "GetRead_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		int Read (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='readBytes' and count(parameter)=3 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
		[Register ("readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;[BI)V", "GetReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_arrayBIHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		void ReadBytes (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, byte[] p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='readBytes' and count(parameter)=3 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream'] and parameter[2][@type='java.nio.ByteBuffer'] and parameter[3][@type='int']]"
		[Register ("readBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;Ljava/nio/ByteBuffer;I)V", "GetReadBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Ljava_nio_ByteBuffer_IHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		void ReadBytes (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, Java.Nio.ByteBuffer p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='readVarint' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream']]"
		[Register ("readVarint", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;)J", "GetReadVarint_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_Handler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		long ReadVarint (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		void Reset ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.parser.webm']/interface[@name='EbmlReader']/method[@name='skipBytes' and count(parameter)=2 and parameter[1][@type='com.google.android.exoplayer.upstream.NonBlockingInputStream'] and parameter[2][@type='int']]"
		[Register ("skipBytes", "(Lcom/google/android/exoplayer/upstream/NonBlockingInputStream;I)V", "GetSkipBytes_Lcom_google_android_exoplayer_upstream_NonBlockingInputStream_IHandler:Com.Google.Android.Exoplayer.Parser.Webm.IEbmlReaderInvoker, ExoPlayer")]
		void SkipBytes (Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStream p0, int p1);

	}
}
