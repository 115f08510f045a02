/*
 * Constructs a control bound to a screen manager and wires its own change events into the layout
 * chain. A size-affecting change reruns Resize, a size or alignment change recomputes Origin, and
 * an Origin, Position, Rotation or Scale change marks Transform stale. One Size change can
 * therefore cascade into a new origin and a rebuilt matrix. Game, devices and dispatcher all come
 * from the screen manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using DalviLia.Framework.Devices;
using DalviLia.Framework.Input;
using DalviLia.Framework.Input.Touch;

namespace DalviLia.Framework.Forms
{
	public partial class Control : IGameComponent, IUpdateable, IDrawable, IDisposable
	{
		public Control(ScreenManager screenManager)
		{
			ScreenManager = screenManager;
			Controls = new ControlCollection(this);
			Selections = new SelectionCollection(this);

            // Becoming Initialized gives Resize its first chance to set the size.
            InitializedChanged += SizeChangedHandler;

            AutoSizeChanged += SizeChangedHandler;
            SizeChanged += SizeChangedHandler;

            HorizontalAlignmentChanged += OriginChangedHandler;
            VerticalAlignmentChanged += OriginChangedHandler;
            // SizeChanged is subscribed to SizeChangedHandler before OriginChangedHandler, so
            // Resize settles the size before the origin is recomputed from it.
            SizeChanged += OriginChangedHandler;

            PositionChanged += TransformChangedHandler;
            RotationChanged += TransformChangedHandler;
            ScaleChanged += TransformChangedHandler;
            OriginChanged += TransformChangedHandler;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~Control()
		{
			Dispose(false);
		}

		/// <summary>
		/// Empty here; subclasses release resources in an override and touch managed objects only
		/// when disposing is true, since the finalizer passes false.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
		}

        private void OriginChangedHandler(object sender, EventArgs e)
        {
            this.UpdateOrigin();
        }

        private void TransformChangedHandler(object sender, EventArgs e)
        {
            updateTransform = true;
        }

        private void SizeChangedHandler(object sender, EventArgs e)
        {
            this.Size = this.Resize();
        }

		public ScreenManager ScreenManager { get; private set; }

		public Game Game { get { return ScreenManager.Game; } }
		public DeviceManager Devices { get { return ScreenManager.DeviceManager; } }
		public Threading.Dispatcher Dispatcher { get { return ScreenManager.Dispatcher; } }

        private Padding margin;
        public Padding Margin
        {
            get { return margin; }
            set
            {
                if (margin != value)
                {
                    margin = value;
                    if (MarginChanged != null) MarginChanged(this, EventArgs.Empty);
                }
            }
        }
        public event EventHandler MarginChanged;
	}
}
