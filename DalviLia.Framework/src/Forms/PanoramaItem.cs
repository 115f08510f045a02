/*
 * Provides the item type for PanoramaControl: a control whose alignment, origin, rotation and
 * scale are locked. Each change event throws InvalidOperationException unless the value is Custom
 * alignment, a zero origin, zero rotation or scale 1. Position and size stay free, since
 * PanoramaControl sets each item's Position while drawing and sums item widths for its layout.
 */
#region Using Directives

using System;
using Microsoft.Xna.Framework;

#endregion

namespace DalviLia.Framework.Forms
{
    public class PanoramaItem : Control
    {
        #region Constructors

        public PanoramaItem(ScreenManager screenManager) 
            : base(screenManager) 
        {
            // Unlike Page, no position or size handler is attached, so the parent can move items
            // every frame.
            HorizontalAlignmentChanged += HorizontalAlignmentChangedHandler;
            VerticalAlignmentChanged += VerticalAlignmentChangedHandler;
            OriginChanged += OriginChangedHandler;
            RotationChanged += RotationChangedHandler;
            ScaleChanged += ScaleChangedHandler;
        }

        #endregion

        #region Private Methods

        private void ParentChangedHandler(object sender, EventArgs e)
        {
            if (Parent != null && !(Parent is PanoramaControl)) throw new InvalidOperationException();
        }

        private void HorizontalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (HorizontalAlignment != HorizontalAlignment.Custom) throw new InvalidOperationException();
        }

        private void VerticalAlignmentChangedHandler(object sender, EventArgs e)
        {
            if (VerticalAlignment != VerticalAlignment.Custom) throw new InvalidOperationException();
        }

        private void OriginChangedHandler(object sender, EventArgs e)
        {
            if (Origin != Vector2.Zero) throw new InvalidOperationException();
        }

        private void RotationChangedHandler(object sender, EventArgs e)
        {
            if (Rotation != 0) throw new InvalidOperationException();
        }

        private void ScaleChangedHandler(object sender, EventArgs e)
        {
            if (Scale != 1) throw new InvalidOperationException();
        }

        #endregion
    }
}
