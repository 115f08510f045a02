/*
 * Exception that FacebookClient raises when the login result carries an error string.
 */
using System;

namespace DalviLia.Framework.Social
{
	public class FacebookException : Exception
	{
		public FacebookException(string message) : base(message)
		{
		}
	}
}
