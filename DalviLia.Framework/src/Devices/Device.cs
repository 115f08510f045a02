/*
 * Base for hardware wrappers: a subclass sets IsAvailable in its constructor, and Enabled raises
 * EnabledChanged only on a real change, which subclasses handle to start or stop their hardware.
 */
using System;
using Microsoft.Xna.Framework;

namespace DalviLia.Framework.Devices
{
    public abstract class Device
    {
        public event EventHandler EnabledChanged;

        public Game Game { get; private set; }
        public bool IsAvailable { get; protected set; }

        private bool enabled;
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                // Enabling an unavailable device throws; disabling it is allowed and raises
                // nothing, because enabled starts false.
                if (!this.IsAvailable)
                {
                    if (value)
                    {
                        throw new NotSupportedException(this.GetType() + " is not available.");
                    }
                }

                if (this.Enabled != value)
                {
                    this.enabled = value;
                    if (this.EnabledChanged != null)
                    {
                        this.EnabledChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// The internal constructor limits subclasses to this assembly.
        /// </summary>
        internal Device(Game game)
        {
            this.Game = game;
        }
    }
}
