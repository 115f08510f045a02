/*
 * Smooths a value toward a target in a way that does not depend on frame rate: Solve scales the
 * remaining gap by (1 - Alpha) raised to dt / TimeStep, and snaps to the target once the gap is
 * within Epsilon.
 */
using System;

namespace DalviLia.Framework.Forms
{
    public class LowPass
    {
        public float Alpha { get; set; }
        
        public float TimeStep { get; set; }
        
        public float Epsilon { get; set; }
        
        public LowPass()
        {
            Alpha = 1f;
            TimeStep = 0.016666668f;
            Epsilon = 0f;
        }
        
        public float Solve(float dt, float from, float to)
        {
            float dx = from - to;
            
            if (Math.Abs(dx) > Epsilon)
            {
                // With Alpha 0.5 and dt equal to TimeStep, going from 10 to 0 gives 5. The default
                // Alpha of 1 returns the target at once.
                return (float)(to + Math.Pow(1f - Alpha, dt / TimeStep) * dx);
            }
            else
            {
                return to;
            }
        }
    }
}
