/*
 * Tells the Android type manager how to turn Java class names from two packages into managed
 * types. RegisterPackages passes it parallel arrays of package names and lookup delegates. When a
 * lookup is called, it builds its package's mapping table if needed, then passes the table and the
 * queried class name to Lookup. Lookup resolves the managed type name through Type.GetType.
 */
using System;

namespace Java.Interop
{
	class __TypeRegistrations
	{
		static string[] package_com_google_android_exoplayer_mappings;
		static string[] package_com_google_android_exoplayer_chunk_mappings;

		public static void RegisterPackages ()
		{
			var packages = new string[] {
				"com/google/android/exoplayer",
				"com/google/android/exoplayer/chunk",
			};
			// Must stay in the same order as packages: entry i here serves packages[i].
			var lookups = new Converter<string, Type>[] {
				lookup_com_google_android_exoplayer_package,
				lookup_com_google_android_exoplayer_chunk_package,
			};
			TypeManager.RegisterPackages (packages, lookups);
		}

		static Type Lookup (string[] mappings, string javaType)
		{
			var managedType = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name with no entry in the table yields null rather than a Type.
			if (managedType == null)
				return null;
			// The managed names carry no assembly qualifier, so Type.GetType searches only the
			// calling assembly and mscorlib and returns null if the type is in neither.
			return Type.GetType (managedType);
		}

		static Type lookup_com_google_android_exoplayer_package (string klass)
		{
			// Built lazily on the first lookup and kept in the static field for later calls.
			if (package_com_google_android_exoplayer_mappings == null) {
				package_com_google_android_exoplayer_mappings = new string[] {
					"com/google/android/exoplayer/ExoPlayer$Factory:Com.Google.Android.Exoplayer.ExoPlayerFactory",
				};
			}
			return Lookup (package_com_google_android_exoplayer_mappings, klass);
		}

		static Type lookup_com_google_android_exoplayer_chunk_package (string klass)
		{
			if (package_com_google_android_exoplayer_chunk_mappings == null) {
				// Each entry is javaName:managedName with the Java $ removed. For example, klass
				// com/google/android/exoplayer/chunk/FormatEvaluator$Evaluation resolves to
				// Com.Google.Android.Exoplayer.Chunk.FormatEvaluatorEvaluation.
				package_com_google_android_exoplayer_chunk_mappings = new string[] {
					"com/google/android/exoplayer/chunk/FormatEvaluator$AdaptiveEvaluator:Com.Google.Android.Exoplayer.Chunk.FormatEvaluatorAdaptiveEvaluator",
					"com/google/android/exoplayer/chunk/FormatEvaluator$Evaluation:Com.Google.Android.Exoplayer.Chunk.FormatEvaluatorEvaluation",
					"com/google/android/exoplayer/chunk/FormatEvaluator$FixedEvaluator:Com.Google.Android.Exoplayer.Chunk.FormatEvaluatorFixedEvaluator",
					"com/google/android/exoplayer/chunk/FormatEvaluator$RandomEvaluator:Com.Google.Android.Exoplayer.Chunk.FormatEvaluatorRandomEvaluator",
				};
			}
			return Lookup (package_com_google_android_exoplayer_chunk_mappings, klass);
		}
	}
}
