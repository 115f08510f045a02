namespace PrinoZa.WebServices
{
    /// <summary>
    /// Reply to a referral code request.
    /// </summary>
    public class Referral
    {
        public string ReferralCode { get; set; }
    }
}
