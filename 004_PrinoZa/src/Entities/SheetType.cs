namespace PrinoZa.Entities
{
	/// <summary>
	/// Whether a sheet comes from the device or from online.
	/// </summary>
	public enum SheetType
	{
		Local,
		Remote
	}
}
