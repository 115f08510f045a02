/*
 * Gives a control a press effect. While the owner is tappable and has a selection, each Update
 * lowers its Scale by 0.01 toward 0.95; otherwise it raises the scale back toward 1. Initialize
 * must run before Update, since it records the owner's alignment and origin, which
 * GetOriginCorrection uses to shift the origin as the scale changes. Disabling the behavior
 * restores scale 1 and the recorded origin.
 */
namespace DalviLia.Framework.Forms
{
  using System;

  using Microsoft.Xna.Framework;

  public class TapBehavior : Control
  {
    #region Constructors

    /// <summary>
    /// Creates a new instance of the <see cref="TapBehavior" />
    /// class.
    /// </summary>
    public TapBehavior(Control owner)
      : base(owner.ScreenManager)
    {
      Owner            = owner;
      EnabledChanged  += TapBehavior_EnabledChanged;
    }

    private void TapBehavior_EnabledChanged(object sender, EventArgs e)
    {
      if (!Enabled && Owner.Initialized)
      {
        Owner.Scale = DefaultScale;
        Owner.Origin = ownerOrigin;
      }
    }

    #endregion

    public override void Initialize()
    {
      base.Initialize();

      // Custom alignments are rejected because GetOriginCorrection only handles the three named
      // alignments on each axis.
      if (Owner.HorizontalAlignment == HorizontalAlignment.Custom)
      {
        throw new NotSupportedException();
      }
      if (Owner.VerticalAlignment == VerticalAlignment.Custom)
      {
        throw new NotSupportedException();
      }

      ownerHorizontalAlignment = Owner.HorizontalAlignment;
      ownerVerticalAlignment = Owner.VerticalAlignment;
      ownerOrigin = Owner.Origin;
    }

    private Vector2 GetOriginCorrection()
    {
      // At the default scale the correction is zero, so the alignment switches are skipped.
      if (Owner.Scale == DefaultScale)
      {
        return Vector2.Zero;
      }

      float x;
      float y;

      switch (ownerHorizontalAlignment)
      {
        case HorizontalAlignment.Left:
          x = -Owner.Size.Width / 2;
          break;
        case HorizontalAlignment.Center:
          x = 0;
          break;
        case HorizontalAlignment.Right:
          x = Owner.Size.Width / 2;
          break;
        default:
          throw new NotSupportedException();
      }

      switch (ownerVerticalAlignment)
      {
        case VerticalAlignment.Top:
          y = -Owner.Size.Height / 2;
          break;
        case VerticalAlignment.Center:
          y = 0;
          break;
        case VerticalAlignment.Bottom:
          y = Owner.Size.Height / 2;
          break;
        default:
          throw new NotSupportedException();
      }

      // The correction is the alignment offset times (1 - s) / s: for Left alignment, width 200
      // and scale 0.95, x is -100 and the result is about -5.26.
      return new Vector2(x, y) * (1.0f - Owner.Scale) / Owner.Scale;
    }

    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      bool selected = Owner.Tappable && Owner.Selections.Count > 0;
      // The step is fixed per call, not scaled by elapsed time: starting from 1.0 it takes about
      // five updates to reach 0.95.
      Owner.Scale = MathHelper.Clamp(
        Owner.Scale + (selected ? -EffectCoefficient : EffectCoefficient), AppliedScale, DefaultScale);

      Owner.Origin = ownerOrigin + GetOriginCorrection();
    }

    #region Constants

    private const float DefaultScale = 1.0f;

    private const float AppliedScale = 0.95f;

    private const float EffectCoefficient = 0.01f;

    #endregion
    #region Properties

    /// <summary>
    /// Gets the target <see cref="Control" />.
    /// </summary>
    public Control Owner { get; private set; }

    private HorizontalAlignment ownerHorizontalAlignment;
    private VerticalAlignment ownerVerticalAlignment;
    private Vector2 ownerOrigin;

    #endregion
  }
}
