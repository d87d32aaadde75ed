/*
 * Checks the easing curves and scale oscillators of NumericalMotion against fixed numbers, and the
 * frame clock Deltatime against frames spaced 16 apart. The curve test gathers every curve into
 * one list of one-argument delegates so the endpoint checks run in a single loop, then pins
 * midpoints one at a time. The scale test reads and writes the static field t, so it resets t to 0
 * first and its results depend on that shared state.
 */
using System;
using System.Collections.Generic;
using JALVETEC.Core.NUtility.animation;
using Xunit;
using NM = JALVETEC.Core.NUtility.animation.NumericalMotion;

namespace JALVETEC.Core.Tests
{
    public class AnimationTests
    {
        [Fact]
        public void EasingCurvesRunFromZeroToOne()
        {
            // The lambda wrappers give methods such as easeInBack a Func<double, double> shape, so
            // they are called with t alone.
            var curves = new List<Func<double, double>>
            {
                NM.linear, NM.EaseInQuad, NM.EaseOutQuad, NM.EaseInOutQuad, NM.EaseInCubic, NM.EaseOutCubic,
                NM.EaseInOutCubic, NM.EaseInQuart, NM.EaseOutQuart, NM.EaseInOutQuart, NM.EaseInQuint,
                NM.EaseOutQuint, NM.EaseInOutQuint, NM.EaseInElastic, NM.EaseOutElastic, NM.easeInSine, NM.easeOutSine, NM.easeInOutSine,
                NM.easeInQuad, NM.easeOutQuad, NM.easeInOutQuad, NM.easeInCubic, NM.easeOutCubic,
                NM.easeInOutCubic, NM.easeInQuart, NM.easeOutQuart, NM.easeInOutQuart, NM.easeInQuint,
                NM.easeOutQuint, NM.easeInOutQuint, NM.easeInExpo, NM.easeOutExpo, NM.easeInOutExpo,
                NM.easeInCirc, NM.easeOutCirc, NM.easeInOutCirc, t => NM.easeInBack(t), t => NM.easeOutBack(t),
                t => NM.easeInOutBack(t), t => NM.easeInElastic(t), t => NM.easeOutElastic(t),
                t => NM.easeInOutElastic(t), NM.easeOutBounce, NM.easeInBounce, NM.easeInOutBounce,
            };
            foreach (var f in curves)
            {
                // Precision 3 compares after rounding to three decimals, so elastic, back and
                // bounce curves may miss 0 and 1 by about 0.0005.
                Assert.Equal(0, f(0), 3);
                Assert.Equal(1, f(1), 3);
            }
            Assert.Equal(1, NM.easeOutElastic2(1), 3);
            Assert.Equal(1, NM.EaseInElastic(1), 9);
            Assert.Equal(0.5, NM.EaseInOutElastic(0.5 + 1e-12), 3);

            // Power-curve midpoints: 0.5² = 0.25 going in, and 1 − 0.25 = 0.75 going out.
            Assert.Equal(0.25, NM.EaseInQuad(0.5));
            Assert.Equal(0.75, NM.easeOutQuad(0.5));
            // The in-out pairs fit 2^(n−1)·t^n for the first half, mirrored for the second: quad
            // 2·0.25² = 0.125, cubic 4·0.25³ = 0.0625, quart 8·0.25⁴ = 0.03125, quint 16·0.25⁵ =
            // 0.015625, and each pair sums to 1.
            Assert.Equal((0.125, 0.875), (NM.EaseInOutQuad(0.25), NM.EaseInOutQuad(0.75)));
            Assert.Equal((0.0625, 0.9375), (NM.easeInOutCubic(0.25), NM.easeInOutCubic(0.75)));
            Assert.Equal((0.03125, 0.96875), (NM.EaseInOutQuart(0.25), NM.EaseInOutQuart(0.75)));
            Assert.Equal((0.015625, 0.984375), (NM.easeInOutQuint(0.25), NM.easeInOutQuint(0.75)));
            Assert.Equal(0.5, NM.easeInOutExpo(0.5));
            Assert.Equal(0.5, NM.easeInOutCirc(0.5));
            Assert.Equal(0.5, NM.easeInOutBounce(0.5));
            // 7.5625·0.2² = 0.3025 is the first bounce segment.
            Assert.Equal(7.5625 * 0.04, NM.easeOutBounce(0.2), 12);
        }

        [Fact]
        public void ScaleOscillatesWithUpdate()
        {
            NM.t = 0;
            // At t = 0, sin is 0, so Scale(2) is (0 + 5)·0.4 = 2. The later check shows that
            // Scale(s) follows s·(sin t + 5)/5.
            Assert.Equal(2, NM.Scale(2));
            Assert.Equal(2, NM.ScaleMin(2), 12);
            NM.Update();
            // One Update advances t by 0.05.
            Assert.Equal(0.05, NM.t, 12);
            Assert.Equal((Math.Sin(0.05) + 5) * 0.4, NM.Scale(2), 12);
            // With sin(π/2) = 1, the same rule gives (1 + 5)/5 = 1.2.
            Assert.Equal(1.2, NM.ScaleLocalT(1, Math.PI / 2), 12);
            Assert.Equal(0.98, NM.ScaleMinLocalT(1, -Math.PI / 2), 12);
            Assert.Equal(-1, NM.ScaleMinOfMin(Math.PI), 12);
        }

        [Fact]
        public void DeltaTimeFollowsTheFrameClock()
        {
            var clock = new Deltatime();
            foreach (var now in new double[] { 16, 32, 48 })
            {
                // Frames are 16 apart, so dt comes out as 0.016 and the rate as 1/0.016 = 62.5.
                // The first frame at 16 gives the same values, so a new clock starts counting from
                // 0.
                clock.now = now;
                clock.UpdateFPS();
                Assert.Equal(0.016, clock.dt, 12);
                Assert.Equal(62.5, clock.frameRate, 9);
            }
        }
    }
}
