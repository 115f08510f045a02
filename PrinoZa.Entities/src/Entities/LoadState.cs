namespace PrinoZa.Entities
{
	/// <summary>
	/// Progress of loading content, with online load as the only success state.
	/// </summary>
	public enum LoadState
	{
		/// <summary>No load has started (or the content was invalidated).</summary>
		NotLoaded,
		/// <summary>A load is running.</summary>
		Loading,
		/// <summary>The load ended without the online part: offline data at most; retried when online is asked for.</summary>
		LoadFailed,
		/// <summary>The load, online part included, completed.</summary>
		LoadedOnline
	}
}
