/*
 * Declares the managed side of two Java interfaces from the ExoPlayer DRM package, so C# code can
 * call them through the Java bridge. Each member carries a Register attribute with three parts:
 * the Java member name, its JNI type descriptor, and a connector string naming a handler method on
 * the matching Invoker type in the ExoPlayer assembly. That triple is how a call crosses between
 * runtimes. IDrmSessionManager exposes open and close calls plus read-only state, error and crypto
 * properties. IMediaDrmCallback takes a UUID and a platform key or provisioning request and
 * returns the response as a byte array. Open's first parameter has the same IDictionary<UUID,
 * byte[]> type as IExtractor.PsshInfo.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Drm
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']"
	[Register ("com/google/android/exoplayer/drm/DrmSessionManager", "", "Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker")]
	public interface IDrmSessionManager : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")]
		void Close ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='getError' and count(parameter)=0]"
		Java.Lang.Exception Error {
			// Only the get accessor is registered, so the property is read-only. The descriptor
			// ()Ljava/lang/Exception; means the Java getError takes no arguments and returns a
			// java.lang.Exception. It surfaces here as Java.Lang.Exception rather than a
			// System.Exception, so callers handle it as a Java object.
			[Register ("getError", "()Ljava/lang/Exception;", "GetGetErrorHandler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='getMediaCrypto' and count(parameter)=0]"
		global::Android.Media.MediaCrypto MediaCrypto {
			// The descriptor ()Landroid/media/MediaCrypto; ties this getter to the platform
			// MediaCrypto class. The value is therefore the Android binding type
			// Android.Media.MediaCrypto and can be passed to platform media APIs that take one.
			[Register ("getMediaCrypto", "()Landroid/media/MediaCrypto;", "GetGetMediaCryptoHandler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='getState' and count(parameter)=0]"
		int State {
			[Register ("getState", "()I", "GetGetStateHandler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='open' and count(parameter)=2 and parameter[1][@type='java.util.Map'] and parameter[2][@type='java.lang.String']]"
		[Register ("open", "(Ljava/util/Map;Ljava/lang/String;)V", "GetOpen_Ljava_util_Map_Ljava_lang_String_Handler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")]
		void Open (System.Collections.Generic.IDictionary<Java.Util.UUID, byte[]> p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='DrmSessionManager']/method[@name='requiresSecureDecoderComponent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("requiresSecureDecoderComponent", "(Ljava/lang/String;)Z", "GetRequiresSecureDecoderComponent_Ljava_lang_String_Handler:Com.Google.Android.Exoplayer.Drm.IDrmSessionManagerInvoker, ExoPlayer")]
		bool RequiresSecureDecoderComponent (string p0);

	}


	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='MediaDrmCallback']"
	[Register ("com/google/android/exoplayer/drm/MediaDrmCallback", "", "Com.Google.Android.Exoplayer.Drm.IMediaDrmCallbackInvoker")]
	public interface IMediaDrmCallback : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='MediaDrmCallback']/method[@name='executeKeyRequest' and count(parameter)=2 and parameter[1][@type='java.util.UUID'] and parameter[2][@type='android.media.MediaDrm.KeyRequest']]"
		[Register ("executeKeyRequest", "(Ljava/util/UUID;Landroid/media/MediaDrm$KeyRequest;)[B", "GetExecuteKeyRequest_Ljava_util_UUID_Landroid_media_MediaDrm_KeyRequest_Handler:Com.Google.Android.Exoplayer.Drm.IMediaDrmCallbackInvoker, ExoPlayer")]
		byte[] ExecuteKeyRequest (Java.Util.UUID p0, global::Android.Media.MediaDrm.KeyRequest p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.drm']/interface[@name='MediaDrmCallback']/method[@name='executeProvisionRequest' and count(parameter)=2 and parameter[1][@type='java.util.UUID'] and parameter[2][@type='android.media.MediaDrm.ProvisionRequest']]"
		[Register ("executeProvisionRequest", "(Ljava/util/UUID;Landroid/media/MediaDrm$ProvisionRequest;)[B", "GetExecuteProvisionRequest_Ljava_util_UUID_Landroid_media_MediaDrm_ProvisionRequest_Handler:Com.Google.Android.Exoplayer.Drm.IMediaDrmCallbackInvoker, ExoPlayer")]
		byte[] ExecuteProvisionRequest (Java.Util.UUID p0, global::Android.Media.MediaDrm.ProvisionRequest p1);

	}
}
