/*
 * Gives each control the screen manager's sound manager and holds one sound effect instance.
 * SoundChanged is raised only when a different instance reference is assigned.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using DalviLia.Framework.Audio;

namespace DalviLia.Framework.Forms
{
	partial class Control
	{
		public SoundManager SoundManager { get { return ScreenManager.SoundManager; } }

		private SoundEffectInstance sound;
		public SoundEffectInstance Sound
		{
			get { return sound; }
			set
			{
				if (sound != value)
				{
					sound = value;
					if (SoundChanged != null) SoundChanged(this, EventArgs.Empty);
				}
			}
		}
		public event EventHandler SoundChanged;
	}
}
