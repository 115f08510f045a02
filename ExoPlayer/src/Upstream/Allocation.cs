using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Upstream
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']"
	[Register ("com/google/android/exoplayer/upstream/Allocation", "", "Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker")]
	public interface IAllocation : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='capacity' and count(parameter)=0]"
		[Register ("capacity", "()I", "GetCapacityHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		int Capacity ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='ensureCapacity' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("ensureCapacity", "(I)V", "GetEnsureCapacity_IHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		void EnsureCapacity (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='getBuffers' and count(parameter)=0]"
		[Register ("getBuffers", "()[[B", "GetGetBuffersHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		byte[][] GetBuffers ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='getFragmentLength' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getFragmentLength", "(I)I", "GetGetFragmentLength_IHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		int GetFragmentLength (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='getFragmentOffset' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getFragmentOffset", "(I)I", "GetGetFragmentOffset_IHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		int GetFragmentOffset (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocation']/method[@name='release' and count(parameter)=0]"
		[Register ("release", "()V", "GetReleaseHandler:Com.Google.Android.Exoplayer.Upstream.IAllocationInvoker, ExoPlayer")]
		void Release ();

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocator']"
	[Register ("com/google/android/exoplayer/upstream/Allocator", "", "Com.Google.Android.Exoplayer.Upstream.IAllocatorInvoker")]
	public interface IAllocator : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocator']/method[@name='allocate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("allocate", "(I)Lcom/google/android/exoplayer/upstream/Allocation;", "GetAllocate_IHandler:Com.Google.Android.Exoplayer.Upstream.IAllocatorInvoker, ExoPlayer")]
		IAllocation Allocate (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocator']/method[@name='getAllocatedSize' and count(parameter)=0]"
		int AllocatedSize {
			// The allocated size is an int ("()I"), the same width as the int passed to Allocate
			// and Trim.
			[Register ("getAllocatedSize", "()I", "GetGetAllocatedSizeHandler:Com.Google.Android.Exoplayer.Upstream.IAllocatorInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='Allocator']/method[@name='trim' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("trim", "(I)V", "GetTrim_IHandler:Com.Google.Android.Exoplayer.Upstream.IAllocatorInvoker, ExoPlayer")]
		void Trim (int p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='BandwidthMeter']"
	[Register ("com/google/android/exoplayer/upstream/BandwidthMeter", "", "Com.Google.Android.Exoplayer.Upstream.IBandwidthMeterInvoker")]
	public interface IBandwidthMeter : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.upstream']/interface[@name='BandwidthMeter']/method[@name='getBitrateEstimate' and count(parameter)=0]"
		long BitrateEstimate {
			// "()J" makes the estimate a Java long, not an int, so large bitrates are not
			// truncated at the boundary.
			[Register ("getBitrateEstimate", "()J", "GetGetBitrateEstimateHandler:Com.Google.Android.Exoplayer.Upstream.IBandwidthMeterInvoker, ExoPlayer")] get;
		}

	}
}
