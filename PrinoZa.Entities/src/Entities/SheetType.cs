namespace PrinoZa.Entities
{
	/// <summary>
	/// Whether a sheet comes from the device or from online.
	/// </summary>
	public enum SheetType
	{
		/// <summary>Stored on this device (made here or saved after download).</summary>
		Local,
		/// <summary>Known from the server only; its notes have to be downloaded.</summary>
		Remote
	}
}
