using System;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// The server refused a purchase receipt (HTTP 400).
    /// </summary>
    public class TransactionRejecedException : Exception
    {
    }
}
