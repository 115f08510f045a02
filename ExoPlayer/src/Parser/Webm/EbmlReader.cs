using Android.Runtime;

namespace Com.Google.Android.Exoplayer.Parser.Webm
{
	/// <java-name>
	/// com/google/android/exoplayer/parser/webm/EbmlReader
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/android/exoplayer/parser/webm/EbmlReader")]
	public abstract class EbmlReader {

		/// <java-name>
		/// READ_RESULT_CONTINUE
		/// </java-name>
		[Register ("READ_RESULT_CONTINUE")]
		public const int ReadResultContinue = 0;


		/// <java-name>
		/// READ_RESULT_END_OF_STREAM
		/// </java-name>
		[Register ("READ_RESULT_END_OF_STREAM")]
		public const int ReadResultEndOfStream = 2;


		/// <java-name>
		/// READ_RESULT_NEED_MORE_DATA
		/// </java-name>
		[Register ("READ_RESULT_NEED_MORE_DATA")]
		public const int ReadResultNeedMoreData = 1;


		/// <java-name>
		/// TYPE_BINARY
		/// </java-name>
		[Register ("TYPE_BINARY")]
		public const int TypeBinary = 4;


		/// <java-name>
		/// TYPE_FLOAT
		/// </java-name>
		[Register ("TYPE_FLOAT")]
		public const int TypeFloat = 5;


		/// <java-name>
		/// TYPE_MASTER
		/// </java-name>
		[Register ("TYPE_MASTER")]
		public const int TypeMaster = 1;


		/// <java-name>
		/// TYPE_STRING
		/// </java-name>
		[Register ("TYPE_STRING")]
		public const int TypeString = 3;


		/// <java-name>
		/// TYPE_UNKNOWN
		/// </java-name>
		[Register ("TYPE_UNKNOWN")]
		public const int TypeUnknown = 0;


		/// <java-name>
		/// TYPE_UNSIGNED_INT
		/// </java-name>
		[Register ("TYPE_UNSIGNED_INT")]
		public const int TypeUnsignedInt = 2;

		/// <summary>
		/// The internal constructor keeps types outside this assembly from deriving from
		/// EbmlReader. The class serves only as a holder for constants.
		/// </summary>
		internal EbmlReader ()
		{
		}
	}
}
