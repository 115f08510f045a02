namespace PrinoZa.Entities
{
	/// <summary>
	/// Progress of loading content, with online load as the only success state.
	/// </summary>
	public enum LoadState
	{
		NotLoaded,
		Loading,
		LoadFailed,
		LoadedOnline
	}
}
