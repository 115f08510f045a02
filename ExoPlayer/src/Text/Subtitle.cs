using System;
using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Text
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']"
	[Register ("com/google/android/exoplayer/text/Subtitle", "", "Com.Google.Android.Exoplayer.Text.ISubtitleInvoker")]
	public interface ISubtitle : IJavaObject, IDisposable
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getEventTime' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getEventTime", "(I)J", "GetGetEventTime_IHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")]
		long GetEventTime (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getEventTimeCount' and count(parameter)=0]"
		int EventTimeCount {
			// The count is an int, the same type as the index taken by GetEventTime. Both match
			// "I" in their signatures.
			[Register ("getEventTimeCount", "()I", "GetGetEventTimeCountHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getLastEventTime' and count(parameter)=0]"
		long LastEventTime {
			// "()J" returns a Java long. The signature does not fix the time unit, so it must
			// match the one used by the other time members of this interface.
			[Register ("getLastEventTime", "()J", "GetGetLastEventTimeHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getNextEventTimeIndex' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("getNextEventTimeIndex", "(J)I", "GetGetNextEventTimeIndex_JHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")]
		int GetNextEventTimeIndex (long p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getStartTime' and count(parameter)=0]"
		long StartTime {
			// The start time is a long like the other event times here. Mixing it with int values
			// would need an explicit narrowing cast.
			[Register ("getStartTime", "()J", "GetGetStartTimeHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='Subtitle']/method[@name='getText' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("getText", "(J)Ljava/lang/String;", "GetGetText_JHandler:Com.Google.Android.Exoplayer.Text.ISubtitleInvoker, ExoPlayer")]
		string GetText (long p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='SubtitleParser']"
	[Register ("com/google/android/exoplayer/text/SubtitleParser", "", "Com.Google.Android.Exoplayer.Text.ISubtitleParserInvoker")]
	public interface ISubtitleParser : IJavaObject, IDisposable
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='SubtitleParser']/method[@name='canParse' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("canParse", "(Ljava/lang/String;)Z", "GetCanParse_Ljava_lang_String_Handler:Com.Google.Android.Exoplayer.Text.ISubtitleParserInvoker, ExoPlayer")]
		bool CanParse (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.android.exoplayer.text']/interface[@name='SubtitleParser']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='java.io.InputStream'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[Register ("parse", "(Ljava/io/InputStream;Ljava/lang/String;J)Lcom/google/android/exoplayer/text/Subtitle;", "GetParse_Ljava_io_InputStream_Ljava_lang_String_JHandler:Com.Google.Android.Exoplayer.Text.ISubtitleParserInvoker, ExoPlayer")]
		ISubtitle Parse (System.IO.Stream p0, string p1, long p2);

	}
}
