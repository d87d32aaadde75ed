/*
 * Easing curves and oscillating scale factors for animation. The easing functions take progress t,
 * expected in 0..1, and return shaped progress; most map 0 to 0 and 1 to 1, and some overshoot or
 * bounce on the way. Scale and ScaleMin read the static phase t, which Update advances by 0.05 per
 * call, so callers call Update once per frame and read the scales after it. The LocalT variants
 * and ScaleMinOfMin take the phase as an argument instead.
 */
using System;
using System.Linq;

namespace JALVETEC.Core.NUtility.animation
{
    //https://easings.net/


    public class NumericalMotion
    {
        /// <summary>
        /// Shared phase, changed only by Update and read by Scale and ScaleMin.
        /// </summary>
        public static double t;
        public static double Scale(double r)
        {
            // sin ranges over -1..1, so the factor runs from 0.8r to 1.2r and is exactly r at
            // phase 0.
            return (Math.Sin(t) + 5) * 0.2*r;
        }

        public static double ScaleLocalT(double r,double t)
        {
            // The parameter t shadows the static field, so the given phase is used rather than the
            // shared one.
            return (Math.Sin(t) + 5) * 0.2 * r;
        }

        public static double ScaleMin(double r)
        {
            // Narrower band from 0.98r to 1.02r, again r at phase 0.
            return ((Math.Sin(t) + 5) * 0.02 + 0.9) * r;
        }

        public static double ScaleMinOfMin(double t)
        {
            return Math.Cos(t);
        }

        public static double ScaleMinLocalT(double r, double t)
        {
            return ((Math.Sin(t) + 5) * 0.02 + 0.9) * r;
        }

        //
        // linear 
        public static double linear(double t)
        {
            return t;
        }


        //
        // Accelerating from zero velocity
        public static double EaseInQuad(double t)
        {
            return t * t;
        }

        //
        // Decelerating to zero velocity
        public static double EaseOutQuad(double t)
        {
            
            return (t * (2 - t));
        }

        //
        // Acceleration until halfway, then deceleration
        public static double EaseInOutQuad(double t)
        {
            // Two parabolas that meet at t = 0.5 with value 0.5; t = 0.25 gives 0.125 and t = 0.75
            // gives 0.875.
            return t < .5 ? 2 * t * t : -1 + (4 - 2 * t) * t;
        }

        //
        // Accelerating from zero velocity
        public static double EaseInCubic(double t)
        {
            return t * t * t;
        }

        //
        // Decelerating to zero velocity
        public static double EaseOutCubic(double t)
        {
            // --t changes only the local copy, and all three factors read the decremented value,
            // giving (t - 1)³ + 1; t = 0.5 gives 0.875.
            return (--t) * t * t + 1;
        }

        //
        // Acceleration until halfway, then deceleration
        public static double EaseInOutCubic(double t)
        {
            return t < .5 ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
        }

        //
        // Accelerating from zero velocity
        public static double EaseInQuart(double t)
        {
            return t * t * t * t;
        }

        //
        // Decelerating to zero velocity
        public static double EaseOutQuart(double t)
        {
            return 1 - (--t) * t * t * t;
        }

        //
        // Acceleration until halfway, then deceleration
        public static double EaseInOutQuart(double t)
        {
            // In the second branch the 8 is read first, and every following factor sees the
            // decremented t; t = 0.75 gives 1 - 8 * (-0.25)⁴ = 0.96875.
            return t < .5 ? 8 * t * t * t * t : 1 - 8 * (--t) * t * t * t;
        }

        //
        // Accelerating from zero velocity
        public static double EaseInQuint(double t)
        {
            return t * t * t * t * t;
        }

        //
        // Decelerating to zero velocity
        public static double EaseOutQuint(double t)
        {
            return 1 + (--t) * t * t * t * t;
        }

        //
        // Acceleration until halfway, then deceleration
        public static double EaseInOutQuint(double t)
        {
            // Same pattern with power five; at t = 0.5 the second branch gives 1 + 16 * (-0.5)⁵ =
            // 0.5.
            return t < .5 ? 16 * t * t * t * t * t : 1 + 16 * (--t) * t * t * t * t;
        }

        //
        // elastic bounce effect at the beginning 
        public static double EaseInElastic(double t)
        {
            // Endpoints are returned as they are; elsewhere the amplitude (0.04 - 0.04 / t)
            // shrinks to zero as t approaches 1.
            if (t == 0 || t == 1) return t;
            return (.04 - .04 / t) * Math.Sin(25 * t) + 1;
        }

        //
        // elastic bounce effect at the ending 
        public static double EaseOutElastic(double t)
        {
            if (t == 0 || t == 1) return t;
            // Evaluation is left to right, so .04 * t uses the original t, while the divisor and
            // the Sin argument see t - 1 after --t.
            return (.04 * t)/(--t) * Math.Sin(25 * t);
        }

        //
        // elastic bounce effect at the beginning and end
        public static double EaseInOutElastic(double t)
        {
           
            // t is shifted by 0.5 inside the condition, so both branches see values in -0.5..0.5.
            // An input of 0 takes the first branch and gives (0.02 - 0.02) * sin = 0.
            return (t -= .5) < 0 ? (.02 + .01 / t) * Math.Sin(50 * t) : (.02 - .01 / t) * Math.Sin(50 * t) + 1;
        }
        //
        // 
        public static double easeOutElastic2(double t)
        {
            double p = 0.3;
            // Decaying sine with period p = 0.3. At t = 0 it gives sin(-π/2) + 1 = 0, and it
            // approaches 1 without an endpoint guard.
            return  Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p) + 1;
        }


        //
        // 
        public static double easeInSine(double t)
        {
            // 1 - cos(tπ/2), which is 0 at t = 0 and 1 at t = 1.
            return -1 * Math.Cos(t * (Math.PI / 2)) + 1;
        }

        //
        // 
        public static double easeOutSine(double t)
        {
            return Math.Sin(t * (Math.PI / 2));
        }

        //
        // 
        public static double easeInOutSine(double t)
        {
            // -0.5 * (cos πt - 1) gives 0, 0.5 and 1 at t = 0, 0.5 and 1.
            return -.5 * (Math.Cos(Math.PI * t) - 1);
        }


        /// <summary>
        /// Same formula as EaseInQuad. The lowercase set below repeats the quad, cubic, quart and
        /// quint curves and adds expo, circ, back, elastic and bounce curves.
        /// </summary>
        public static double easeInQuad(double t)
        {
            return t * t;
        }

        public static double easeOutQuad(double t)
        {
            return t * (2 - t);
        }

        public static double easeInOutQuad(double t)
        {
            return t < .5 ? 2 * t * t : -1 + (4 - 2 * t) * t;
        }

        public static double easeInCubic(double t)
        {
            return t * t * t;
        }

        public static double easeOutCubic(double t)
        {
            return (--t) * t * t + 1;
        }

        public static double easeInOutCubic(double t)
        {
            return t < .5 ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
        }

        public static double easeInQuart(double t)
        {
            return t * t * t * t;
        }

        public static double easeOutQuart(double t)
        {
            return 1 - (--t) * t * t * t;
        }

        public static double easeInOutQuart(double t)
        {
            return t < .5 ? 8 * t * t * t * t : 1 - 8 * (--t) * t * t * t;
        }

        public static double easeInQuint(double t)
        {
            return t * t * t * t * t;
        }

        public static double easeOutQuint(double t)
        {
            return 1 + (--t) * t * t * t * t;
        }

        public static double easeInOutQuint(double t)
        {
            return t < .5 ? 16 * t * t * t * t * t : 1 + 16 * (--t) * t * t * t * t;
        }

        public static double easeInExpo(double t)
        {
            // Without the guard, t = 0 would give 2⁻¹⁰ instead of 0; easeOutExpo guards t = 1 in
            // the same way.
            return (t == 0) ? 0 : Math.Pow(2, 10 * (t - 1));
        }

        public static double easeOutExpo(double t)
        {
            return (t == 1) ? 1 : -Math.Pow(2, -10 * t) + 1;
        }

        public static double easeInOutExpo(double t)
        {
            if (t == 0 || t == 1) return t;
            // Works on doubled time: the first half rises exponentially toward 0.5, and at t = 0.5
            // the second half starts at 0.5 and approaches 1.
            double scaledTime = t * 2,
               scaledTime1 = scaledTime - 1;
            if (scaledTime < 1) {
                return 0.5 * Math.Pow(2, 10 * (scaledTime1));
            }
            return 0.5 * (-Math.Pow(2, -10 * scaledTime1) + 2);
        }
        public static double easeInCirc(double t)
        {
            double scaledTime = t / 1;
            // Dividing by 1 leaves t unchanged, so this is 1 - sqrt(1 - t²); inputs above 1 give
            // NaN.
            return -1 * (Math.Sqrt(1 - scaledTime * t) - 1);
        }

         public static double easeOutCirc(double t)
        {
            double timeMinusOne = t - 1;
            return Math.Sqrt(1 - timeMinusOne * timeMinusOne);
        }

         public static double easeInOutCirc(double t)
        {
            // Doubled time split at t = 0.5 into two quarter-circle arcs.
            double scaledTime = t * 2,
               scaledTime2 = scaledTime - 2;
            if (scaledTime < 1) {
                return -0.5 * (Math.Sqrt(1 - scaledTime * scaledTime) - 1);
            }
            return 0.5 * (Math.Sqrt(1 - scaledTime2 * scaledTime2) + 1);
        }

        public static double easeInBack(double t, double magnitude = 1.70158) {
            // magnitude sets how far the curve dips below 0 before rising. With the default, t =
            // 0.5 gives about -0.0877 and t = 1 gives 1.
            return t * t * ((magnitude + 1) * t - magnitude);
        }

    public static double easeOutBack(double t, double magnitude = 1.70158) {
            // Mirror of easeInBack: the curve rises above 1 near the end and settles at 1 when t =
            // 1, where timeLessOne is 0.
            double timeLessOne = t / 1 - 1;
            return (
              timeLessOne * timeLessOne * ((magnitude + 1) * timeLessOne + magnitude) + 1
            );
        }

    public static double easeInOutBack(double t, double magnitude = 1.70158) {
            double scaledTime = t * 2,
               scaledTimeMinusTwo = scaledTime - 2;

            // Each half uses magnitude * 1.525 as its overshoot, on doubled time split at t = 0.5.
            double s = magnitude * 1.525;
            if (scaledTime < 1) {
                return (
                  0.5 * scaledTime * scaledTime * ((s + 1) * scaledTime - s)
                );
            }
            return 0.5 * (
              scaledTimeMinusTwo * scaledTimeMinusTwo * ((s + 1) * scaledTimeMinusTwo + s) + 2
            );
        }

    public static double easeInElastic(double t, double magnitude = 0.7) {
      if (t == 0 || t == 1) return t;

      // p = 1 - magnitude is the oscillation period, 0.3 by default. Since asin(1) = π/2, s equals
      // p / 4.
      double scaledTime = t / 1,
        scaledTimeMinusOne = scaledTime - 1,
        p = 1 - magnitude,
        s = p / (2 * Math.PI) * Math.Asin(1);

      return -(
        Math.Pow(2, 10 * scaledTimeMinusOne)
        * Math.Sin(((scaledTimeMinusOne - s) * (2 * Math.PI)) / p)
      );
        }

    public static double easeOutElastic(double t, double magnitude = 0.7) {
      double p = 1 - magnitude;
      // After the endpoint guard returns 0 and 1 unchanged, this version evaluates the curve at
      // doubled time 2t.
      double scaledTime = t * 2;

      if (t == 0 || t == 1) return t;

      double s = p / (2 * Math.PI) * Math.Asin(1);
      return (
        Math.Pow(2, -10 * scaledTime) * Math.Sin(((scaledTime - s) * (2 * Math.PI)) / p) + 1
      );
        }

    public static double easeInOutElastic(double t, double magnitude = 0.65) {
      double p = 1 - magnitude;
      // magnitude defaults to 0.65 here, giving a period p of 0.35; the two halves run on doubled
      // time and join at t = 0.5.
      if (t == 0 || t == 1) return t;

      double scaledTime = t * 2,
        scaledTimeMinusOne = scaledTime - 1,
        s = p / (2 * Math.PI) * Math.Asin(1);
      if (scaledTime < 1) {
        return -0.5 * (
          Math.Pow(2, 10 * scaledTimeMinusOne) * Math.Sin(((scaledTimeMinusOne - s) * (2 * Math.PI)) / p)
        );
      }
      return (
          Math.Pow(2, -10 * scaledTimeMinusOne)
        * Math.Sin(((scaledTimeMinusOne - s) * (2 * Math.PI)) / p)
        * 0.5
        + 1
      );
    }

    public static double easeOutBounce(double t) {
      double scaledTime = t / 1;
      // Four parabola pieces with the same curvature 7.5625, split at 4/11, 8/11 and 10/11. The
      // first reaches 1 at t = 4/11 (7.5625 * 16/121). The last gives 7.5625 * (1/22)² + 0.984375
      // = 1 at t = 1.
      if (scaledTime < 4.0 / 11) {
        return 7.5625 * scaledTime * scaledTime;
      } else if (scaledTime < 8.0 / 11) {
        double shifted = scaledTime - 6.0 / 11;
        return 7.5625 * shifted * shifted + 0.75;
      } else if (scaledTime < 10.0 / 11) {
        double shifted = scaledTime - 9.0 / 11;
        return 7.5625 * shifted * shifted + 0.9375;
      }
      double last = scaledTime - 21.0 / 22;
      return 7.5625 * last * last + 0.984375;
        }

    public static double easeInBounce(double t) {
      // Time-reversed mirror of easeOutBounce: 1 - f(1 - t) still maps 0 to 0 and 1 to 1.
      return 1 - easeOutBounce(1 - t);
        }

    public static double easeInOutBounce(double t) {
      if (t < 0.5) {
        // Each half runs its bounce on doubled time at half height, and the second half is lifted
        // by 0.5, so the two meet at 0.5.
        return easeInBounce(t * 2) * 0.5;
      }
      return easeOutBounce(t * 2 - 1) * 0.5 + 0.5;
        }
        public  static double Easing()
        {
            // Returns 0 for every call.
            return 0;
        }
        public static void Update()
        {
            // Fixed phase step of 0.05 per call, independent of elapsed time; about 126 calls
            // cover one full sine period (2π / 0.05).
            t += 0.05;
        }
    }
}
