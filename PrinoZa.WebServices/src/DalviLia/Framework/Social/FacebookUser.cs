/*
 * User record filled by FacebookClient; Picture is null when the profile image is a silhouette.
 */
using System;

namespace DalviLia.Framework.Social
{
	public class FacebookUser
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public Uri Picture { get; set; }
	}
}
