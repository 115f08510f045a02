/*
 * Simulates a mass moving along a track with friction, with springs beyond both ends, keeping
 * position in X and velocity in Y of a Vector2. Solve advances this state with Heun's method,
 * calling DifferentialEquation twice per step. It sets StepSize first because DifferentialEquation
 * reads it.
 */
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace DalviLia.Framework.Forms
{
  public class SpringSimulation
  {
    #region Constructors

    public SpringSimulation()
    {
      Mass       = 1.0f;
      Gravity    = 10.0f;
      Friction   = 0.0f;
      Stiffness  = 0.0f;
      Distance   = 0.0f;
    }

    #endregion

    #region Methods

    public Vector2 Solve(Vector2 interval, Vector2 initialValue, int steps)
    {
      Vector2 y       = initialValue;
      // Steps must be positive; for interval (0, 1) and 4 steps, dt is 0.25 and t runs 0, 0.25,
      // 0.5, 0.75.
      float dt        = (interval.Y - interval.X) / steps;
      StepSize        = dt;

      for (int i = 0; i < steps; i++)
      {
        float t               = interval.X + i * dt;
        Vector2 differential1 = dt * DifferentialEquation(t, y);
        Vector2 differential2 = dt * DifferentialEquation(t + dt, y + differential1);

        y = y + ((differential1 + differential2) / 2.0f);
      }

      return y;
    }

    /// <summary>
    /// Friction is capped at the force that brings the velocity to zero within one step: with Mass
    /// 1, Gravity 10, Friction 0.5 and StepSize 0.25, a velocity of 1 gives min(5, 4) = 4, so the
    /// mass stops instead of reversing.
    /// </summary>
    private Vector2 DifferentialEquation(float t, Vector2 y)
    {
      float position  = y.X;
      float velocity  = y.Y;
      
      // The friction force is proportional to the amount of force pushing the
      // mass onto the surface beneath it. Therefore:
      float damping = -Math.Sign(velocity) * Math.Min(Friction * Mass * Gravity, StepSize != 0.0f ? Mass * Math.Abs(velocity) / StepSize : float.PositiveInfinity);

      // Include the spring motion.
      if (position < 0.0f)
      {
        // Outside [0, Distance] the spring pushes back in proportion to the overshoot.
        damping -= Stiffness * (position - 0.0f);
      }
      if (position > Distance)
      {
        damping -= Stiffness * (position - Distance);
      }

      // Calculate deltas.
      float positionDelta = velocity;
      float velocityDelta = damping / Mass;

      return new Vector2(positionDelta, velocityDelta);
    }
    #endregion

    #region Properties

    private float StepSize { get; set; }

    public float Mass { get; set; }

    public float Gravity { get; set; }

    public float Friction { get; set; }

    public float Stiffness { get; set; }

    public float Distance { get; set; }
    #endregion
  }
}
