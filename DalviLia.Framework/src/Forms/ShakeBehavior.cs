namespace DalviLia.Framework.Forms
{
  using System;

  using Microsoft.Xna.Framework;

  /// <summary>
  /// Defines a behavior which shakes one <see cref="Control" />.
  /// </summary>
  public class ShakeBehavior : Control
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="ShakeBehavior" />
    /// class.
    /// </summary>
    public ShakeBehavior(Control owner)
      : base(owner.ScreenManager)
    {
      Owner = owner;
    }

    #endregion

    #region Methods

    public void Shake(TimeSpan duration)
    {
      // Removes any offset still applied, so the next Update starts from the owner's resting position.
      Owner.Position = Owner.Position - previousDelta;
      previousDelta = Vector2.Zero;
      this.duration = duration;
      elapsedTime = TimeSpan.Zero;
    }

    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // Elapsed time is capped at the duration, so the offset settles at zero and stays there.
      elapsedTime += gameTime.ElapsedGameTime;

      if (elapsedTime >= duration)
      {
        elapsedTime = duration;
      }

      // Before any Shake the duration is zero, so interpolation is 0 and the offset is zero.
      float interpolation = duration != TimeSpan.Zero ? (float)elapsedTime.Ticks / duration.Ticks : 0.0f;
      // Three full sine cycles whose amplitude falls linearly to zero at the end.
      float oscillations  = (float)Math.Sin(6.0f * interpolation * Math.PI) * (1.0f - interpolation);

      Vector2 delta = new Vector2(0.0f, oscillations * 10.0f);
      // The previous offset is removed before the new one is added, so position changes made
      // elsewhere are kept.
      Owner.Position = Owner.Position - previousDelta + delta;
      previousDelta = delta;
    }

    #endregion

    #region Fields

    private Vector2  previousDelta = Vector2.Zero;
    private TimeSpan duration      = TimeSpan.Zero;
    private TimeSpan elapsedTime   = TimeSpan.Zero;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the target <see cref="Control" />.
    /// </summary>
    public Control Owner { get; private set; }

    #endregion
  }
}
