namespace PrinoZa.WebServices
{
	/// <summary>
	/// An enumeration of possible outcomes for the submission of a referral code.
	/// </summary>
	public enum ReferralResult
	{
		/// <summary>
		/// The code is invalid.
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// The code could not be found.
		/// </summary>
		NotFound,

		/// <summary>
		/// The connection failed.
		/// </summary>
		ConnectionFailed,

		/// <summary>
		/// The code was submitted successfully.
		/// </summary>
		Ok
	}
}
