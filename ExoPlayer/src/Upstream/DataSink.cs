using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Upstream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSink']"
	[Register ("com/google/android/exoplayer/upstream/DataSink", "", "Com.Google.Android.Exoplayer.Upstream.IDataSinkInvoker")]
	public interface IDataSink : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSink']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Com.Google.Android.Exoplayer.Upstream.IDataSinkInvoker, ExoPlayer")]
		void Close ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSink']/method[@name='open' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSpec']]"
		[Register ("open", "(Lcom/google/android/exoplayer/upstream/DataSpec;)Lcom/google/android/exoplayer/upstream/DataSink;", "GetOpen_Lcom_google_android_exoplayer_upstream_DataSpec_Handler:Com.Google.Android.Exoplayer.Upstream.IDataSinkInvoker, ExoPlayer")]
		IDataSink Open (DataSpec p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSink']/method[@name='write' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("write", "([BII)V", "GetWrite_arrayBIIHandler:Com.Google.Android.Exoplayer.Upstream.IDataSinkInvoker, ExoPlayer")]
		void Write (byte[] p0, int p1, int p2);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSource']"
	[Register ("com/google/android/exoplayer/upstream/DataSource", "", "Com.Google.Android.Exoplayer.Upstream.IDataSourceInvoker")]
	public interface IDataSource : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSource']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Com.Google.Android.Exoplayer.Upstream.IDataSourceInvoker, ExoPlayer")]
		void Close ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSource']/method[@name='open' and count(parameter)=1 and parameter[1][@type='com.google.android.exoplayer.upstream.DataSpec']]"
		[Register ("open", "(Lcom/google/android/exoplayer/upstream/DataSpec;)J", "GetOpen_Lcom_google_android_exoplayer_upstream_DataSpec_Handler:Com.Google.Android.Exoplayer.Upstream.IDataSourceInvoker, ExoPlayer")]
		long Open (DataSpec p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='DataSource']/method[@name='read' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("read", "([BII)I", "GetRead_arrayBIIHandler:Com.Google.Android.Exoplayer.Upstream.IDataSourceInvoker, ExoPlayer")]
		int Read (byte[] p0, int p1, int p2);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']"
	[Register ("com/google/android/exoplayer/upstream/NonBlockingInputStream", "", "Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker")]
	public interface INonBlockingInputStream : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")]
		void Close ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='getAvailableByteCount' and count(parameter)=0]"
		long AvailableByteCount {
			// The available count is a long, but Read and Skip take and return int. A caller
			// passing this value to them must narrow it, and a plain cast of a value above
			// int.MaxValue wraps.
			[Register ("getAvailableByteCount", "()J", "GetGetAvailableByteCountHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='isEndOfStream' and count(parameter)=0]"
		bool IsEndOfStream {
			// "()Z" is a Java boolean. It is read through the invoker named in the connector
			// string, like the other getters of this interface.
			[Register ("isEndOfStream", "()Z", "GetIsEndOfStreamHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='read' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("read", "([BII)I", "GetRead_arrayBIIHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")]
		int Read (byte[] p0, int p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='read' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int']]"
		[Register ("read", "(Ljava/nio/ByteBuffer;I)I", "GetRead_Ljava_nio_ByteBuffer_IHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")]
		int Read (Java.Nio.ByteBuffer p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='NonBlockingInputStream']/method[@name='skip' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("skip", "(I)I", "GetSkip_IHandler:Com.Google.Android.Exoplayer.Upstream.INonBlockingInputStreamInvoker, ExoPlayer")]
		int Skip (int p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='TransferListener']"
	[Register ("com/google/android/exoplayer/upstream/TransferListener", "", "Com.Google.Android.Exoplayer.Upstream.ITransferListenerInvoker")]
	public interface ITransferListener : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='TransferListener']/method[@name='onBytesTransferred' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onBytesTransferred", "(I)V", "GetOnBytesTransferred_IHandler:Com.Google.Android.Exoplayer.Upstream.ITransferListenerInvoker, ExoPlayer")]
		void OnBytesTransferred (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='TransferListener']/method[@name='onTransferEnd' and count(parameter)=0]"
		[Register ("onTransferEnd", "()V", "GetOnTransferEndHandler:Com.Google.Android.Exoplayer.Upstream.ITransferListenerInvoker, ExoPlayer")]
		void OnTransferEnd ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='TransferListener']/method[@name='onTransferStart' and count(parameter)=0]"
		[Register ("onTransferStart", "()V", "GetOnTransferStartHandler:Com.Google.Android.Exoplayer.Upstream.ITransferListenerInvoker, ExoPlayer")]
		void OnTransferStart ();

	}
}
