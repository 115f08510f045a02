using System;

namespace PrinoZa.WebServices
{
    /// <summary>
    /// The server refused a new user name because another user has it (HTTP 409).
    /// </summary>
    public class UsernameTakenException : Exception
    {
    }
}
