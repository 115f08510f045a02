/*
 * Describes a grid section by its header, separator and item controllers.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Forms
{
	public interface IGridSection
	{
		#region Properties

		Controller Header { get; }

		Controller Separator { get; }

		IList<Controller> Items { get; }

		#endregion
	}
}
