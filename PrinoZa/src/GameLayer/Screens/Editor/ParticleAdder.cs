/*
 * A button that adds a note of one type to the editor: when pressed, it asks the editor overlay's
 * controller to add a note of its NoteType. The constructor picks a child that sits over the base
 * circle, an animation box for Drum and a picture box for any other type, and sets the label.
 * LoadContent later fills that child with a looping drum animation or a particle sprite. When the
 * base's background changes size, the child is placed again.
 */
#region

using System;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using DalviLia.Framework.Forms;
using DalviLia.Framework.Graphics;
using DalviLia.Framework.Input.Touch;

#endregion

namespace PrinoZa.GameLayer.Screens.Editor
{
    public class ParticleAdder : SelectorBase
    {
        #region Properties

        public NoteType NoteType { get; private set; }

        #endregion

        #region Fields

        private Control child;

        #endregion

        #region Constructors

        public ParticleAdder(EditorOverlay editorOverlay, NoteType noteType)
            : base(editorOverlay)
        {
            NoteType = noteType;
            // Setting Active to true changes it from its default of false, so the base raises
            // ActiveChanged and calls Show on its scaling behaviour right away.
            Active = true;

            // Every type other than Drum takes the picture branch, not only Guitar.
            if (NoteType == NoteType.Drum)
            {
                child = new AnimationBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Scale = 0.6F };
                Controls.Add(child);
                Label = "Add drum";
            }
            else
            {
                child = new PictureBox(ScreenManager) { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                Controls.Add(child);
                Label = "Add note";
            }
            
            Pressed += ParticleAdder_Pressed;
            background.SizeChanged += Background_SizeChanged;
        }

        #endregion

        #region Methods

        private void Background_SizeChanged(object sender, EventArgs e)
        {
            if (NoteType == NoteType.Drum)
                child.Position = new Vector2(background.Size.Width / 2f, background.Size.Height / 2f);
            else
            {
                // The picture is placed at 43% of the background height, a little above the
                // centre, while the drum animation sits exactly in the middle.
                child.Position = new Vector2(background.Size.Width / 2f, background.Size.Height * 0.43f);
            }
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            if (NoteType == NoteType.Drum)
            {
                // This cast matches the constructor, which made an AnimationBox for Drum. NoteType
                // has a private setter and is only set in the constructor, so both checks see the
                // same value.
                var animationBox = ((AnimationBox) child);
                animationBox.AnimationInstance = Game.Content.Load<Animation>("Animations/Drum").CreateInstance();
                animationBox.AnimationInstance.IsLooped = true;
            }
            else
            {
                var pictureBox = ((PictureBox)child);
                pictureBox.BackgroundImage = Game.Content.Load<SpriteSheet>("GameScreen/Emitter/Particles")["000"];
            }
        }

        private void ParticleAdder_Pressed(object sender, TouchEventArgs e)
        {
            EditorOverlay.Controller.AddNote(NoteType);
        }

        #endregion
    }
}
