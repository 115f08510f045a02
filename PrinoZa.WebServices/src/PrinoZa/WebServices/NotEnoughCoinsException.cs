using System;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// The server refused a sheet download because the user cannot pay for it (HTTP 400).
    /// </summary>
    public class NotEnoughCoinsException : Exception
    {
    }
}
