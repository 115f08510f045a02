using System;
using Android.Runtime;
using Java.Lang;
using System.IO;

namespace Com.Google.Android.Exoplayer.Util
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.util']/interface[@name='ManifestParser']"
    [Register ("com/google/android/exoplayer/util/ManifestParser", "", "Com.Google.Android.Exoplayer.Util.IManifestParserInvoker")]
    public interface IManifestParser : IJavaObject, IDisposable
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.util']/interface[@name='ManifestParser']/method[@name='parse' and count(parameter)=4 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.net.Uri']]"
        [Register ("parse", "(Ljava/io/InputStream;Ljava/lang/String;Ljava/lang/String;Landroid/net/Uri;)Ljava/lang/Object;", "GetParse_Ljava_io_InputStream_Ljava_lang_String_Ljava_lang_String_Landroid_net_Uri_Handler:Com.Google.Android.Exoplayer.Util.IManifestParserInvoker, ExoPlayer")]
        Java.Lang.Object Parse (Stream p0, string p1, string p2, global::Android.Net.Uri p3);
    }
}
