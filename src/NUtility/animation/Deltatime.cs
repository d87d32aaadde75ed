/*
 * Tracks frame timing. The caller sets now and then calls UpdateFPS, which takes the time since
 * the previous call divided by 1000 as delta, capped at 1, and sets frameRate to its inverse.
 */
using System;
using System.Linq;

namespace JALVETEC.Core.NUtility.animation
{
    public class Deltatime
    {
        public double now, delta,frameRate;
        double timeLastRender;

        double msLoop;
        double last = 0;
        public Deltatime()
        {
        }

        public void UpdateFPS()
        {
            // last starts at 0, so the first call measures from zero.
            msLoop = now - last;
            last = now;
            delta = Math.Min(1, msLoop / 1000);

            // Make sure we don't deviate from real time.
            if (delta > frameRate)
            {
                delta -= frameRate;
            }
            frameRate = 1 / delta;
        }

        public double dt
        {
            get
            {
                return delta;
            }
        }
       
          
    }
}
