/*
 * Runs a three, two, one countdown over the game while its controller is visible. When a property
 * change finds the controller visible, count is set to 3 and that number is shown. Each time the
 * control reaches In, that count's beep plays. Each time it reaches Out, count drops and the next
 * number is shown, and after 1 the controller is hidden and Finished is raised.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using DalviLia.Framework.Forms;

using PrinoZa.GameLayer.Controllers;
using PrinoZa.GameLayer.Screens.Common;

#endregion
namespace PrinoZa.GameLayer.Screens
{
    public class CountdownOverlay : ControllerOverlay<CountdownController>
    {
        #region Controls
        /// <summary>
        /// This control's StateChanged events drive the whole countdown through
        /// CountdownControl_StateChanged.
        /// </summary>
        CountdownControl countdownControl;
        #endregion

        #region Audio
        // List of this count sounds
        private List<SoundEffectInstance> sounds;
        #endregion
        #region Countdown
        // Current count
        private Int32 count;

        public event EventHandler Finished;

        #region Event Handlers
        private void CountdownControl_StateChanged(Object sender, EventArgs e)
        {
            switch (countdownControl.State)
            {
                // The count > 0 guard keeps the index from going negative once the countdown has
                // been reset to 0. Count 3 plays sounds[2].
                case State.In:
                    //play the sound for the current count
                    if (count > 0)
                        sounds[count - 1].Play();
                    break;

                case State.Out:
                    // Showing the next number works from inside the Out notification because the
                    // control's own handler was subscribed first and has already reset the timer.
                    // The nested Show then switches the control back to Appearing and visible.
                    if (count > 1)
                    {
                        count--;
                        countdownControl.Show(count);
                    }
                    else
                    {
                        Controller.Hide();

                        if (Finished != null)
                            Finished(this, EventArgs.Empty);
                    }
                    break;
            }
        }

        private void Controller_PropertyChanged(Object sender, EventArgs e)
        {
            if (Controller.Visible)
            {
                count = 3;
                countdownControl.Show(count);
            }
            else
            {
                count = 0;
                countdownControl.Hide();
            }
        }
        #endregion

        #endregion

        #region Loading
        protected override void LoadContent()
        {
            base.LoadContent();

            // Initiailze the sounds
            for (Int32 index = 0; index < 3; index++)
            {
                // Three separate instances of one effect, one per count, added to the list that
                // the constructor created.
                sounds.Add(Game.Content.Load<SoundEffect>("../Common/Audio/Effects/Beep").CreateInstance());
            }
        }
        #endregion

        public CountdownOverlay(CountdownController controller, Layer layer) : base(controller, layer)
        {
            Controls.Add(countdownControl = new CountdownControl(Controller.Game.EndZoneScreen.Sweep));

            countdownControl.StateChanged += CountdownControl_StateChanged;

            sounds = new List<SoundEffectInstance>(3);

            Controller.PropertyChanged += Controller_PropertyChanged;
        }
    }
}
