/*
 * Reveals up to five star pop-ups one after another and lets a caller await the end of the
 * sequence. Show stores the requested count, creates a fresh TaskCompletionSource and starts the
 * first star. Each star that reaches its In state starts the next one, and the last requested star
 * completes the task. Hide sends every star straight to Out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Forms;

namespace PrinoZa.GameLayer.Screens.GameWon
{
    public class StarDisplay : Control
    {
        private List<StarPopup> starPopups;
        private int starCount;
        private TaskCompletionSource<bool> awaiter;

        public StarDisplay(ScreenManager screenManager)
            : base(screenManager)
        {
            starPopups = new List<StarPopup>(5);

            for (int i = 0; i < 5; i++)
            {
                StarPopup starPopup = new StarPopup(ScreenManager);
                starPopup.HorizontalAlignment = HorizontalAlignment.Center;
                starPopup.Visible = false;
                starPopup.StateChanged += StarPopup_StateChanged;
                starPopups.Add(starPopup);

                Controls.Add(starPopup);
            }

            InitializedChanged += StarDisplay_InitializedChanged;
        }
        private void StarDisplay_InitializedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < starPopups.Count; i++)
            {
                // Stars are spaced 14% of the content width apart, so the fifth one's origin is at
                // 56%, which is the width given to the display. Each star starts one star height
                // above its resting row, so it slides down into place.
                float x = ScreenManager.ContentResolution.Width * 0.14f * i;
                starPopups[i].OnPosition = new Vector2(x, 0);
                starPopups[i].OffPosition = new Vector2(x, -1 * starPopups[i].Size.Height);
                starPopups[i].MinScale = 0.5f;
                starPopups[i].MaxScale = 0.85f;
            }

            Size = new Size(
                (int)(ScreenManager.ContentResolution.Width * 0.56f),
                starPopups[0].Size.Height);
        }

        public async Task Show(int starCount)
        {
            this.starCount = starCount;
            awaiter = new TaskCompletionSource<bool>();
            // The first star appears whatever the count, because the count is only checked once a
            // star has arrived.
            starPopups[0].Show();

            await awaiter.Task;
        }

        public void Hide()
        {
            for (int i = 0; i < starPopups.Count; i++)
                starPopups[i].Hide();
        }

        private void StarPopup_StateChanged(object sender, EventArgs e)
        {
            int index = starPopups.IndexOf(sender as StarPopup);

            // Only the In state advances the chain. Appearing from Show and Out from Hide fall
            // through here without effect.
            if (starPopups[index].State == State.In)
            {
                if (index < starCount - 1)
                    starPopups[index + 1].Show();
                else
                    awaiter.SetResult(true);
            }
        }
    }
}
