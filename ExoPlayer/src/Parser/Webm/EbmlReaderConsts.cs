/*
 * Keeps the older constants name usable: it inherits every constant of EbmlReader, and its private
 * constructor stops outside code from creating or subclassing it.
 */
namespace Com.Google.Android.Exoplayer.Parser.Webm
{
	/// <java-name>
	/// com/google/android/exoplayer/parser/webm/EbmlReaderConsts
	/// </java-name>
	[global::System.ObsoleteAttribute (@"Use the 'EbmlReader' type. This type will be removed in Mono for Android 5.0.")]
	public abstract class EbmlReaderConsts : global::Com.Google.Android.Exoplayer.Parser.Webm.EbmlReader {

		private EbmlReaderConsts ()
		{
		}
	}
}
