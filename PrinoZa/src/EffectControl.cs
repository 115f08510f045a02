/*
 * Registers every constructed effect control in one shared static list, exposed read-only through
 * Effects, and gives each a fixed priority and a blend state; each new instance starts disabled
 * and hidden until something turns it on.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DalviLia.Framework.Forms;

namespace PrinoZa
{

    public class EffectControl : UIElement
    {
        private static readonly List<EffectControl> effects;

        public static ReadOnlyCollection<EffectControl> Effects { get; private set; }

        public int Priority { get; private set; }
        public BlendState BlendState { get; protected set; }

        static EffectControl()
        {
            effects = new List<EffectControl>();
            Effects = new ReadOnlyCollection<EffectControl>(effects);
        }
        public EffectControl(int priority)
        {
            effects.Add(this);
            Priority = priority;
            Enabled = false;
            Visible = false;
        }
    }
}
