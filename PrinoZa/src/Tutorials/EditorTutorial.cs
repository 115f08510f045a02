/*
 * Pairs a name with a Uri; both are set only through the constructor.
 */
using System;

namespace PrinoZa.Tutorials
{
	public class EditorTutorial
	{
		public string Name { get; private set; }

		public Uri Url { get; private set; }

		public EditorTutorial (string name, Uri url)
		{
			Name = name;
			Url = url;
		}
	}
}
