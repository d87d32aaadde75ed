/*
 * Checks NMath remapping, ranges, interpolation, angles, distances, globe remaps, shuffles, grid
 * steps and the Unit conversions against fixed values. The double, float, int and list overloads
 * are each exercised, since their results differ in type and rounding. Shuffles are random, so
 * they run several times and are only checked for keeping each item exactly once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVETEC.Core.NGeometry;
using JALVETEC.Core.NUtility.NMath;
using Xunit;
using M = JALVETEC.Core.NUtility.NMath.NMath;

namespace JALVETEC.Core.Tests
{
    public class MathTests
    {
        [Fact]
        public void RemapNormaliseDomainLerpClampSmoothStepAndInterpolate()
        {
            Assert.Equal(50, M.Remap(5.0, 0, 10, 0, 100));
            Assert.Equal(50f, M.Remap(5f, 0f, 10f, 0f, 100f));
            // The int overload drops the fraction, so 3.5 becomes 3.
            Assert.Equal(3, M.Remap(5, 0, 10, 0, 7));
            // Values outside the source range extrapolate: 0 in the range 2..6 maps to −50.
            Assert.Equal(new List<double> { 0, 25, -50 }, M.Remap(new List<double> { 2, 3, 0 }, 2, 6, 0, 100));
            Assert.Equal(new List<int> { 0, 1, 2 }, M.Remap(new List<int> { 0, 5, 10 }, 0, 10, 0, 2));

            Assert.Equal(new List<double> { 0, 0.5, 1 }, M.ReMapNomalize(new List<double> { 2, 4, 6 }));
            // Values are normalised by the list's own min and max: 6, 2 and 3 over 2..6 give 1, 0
            // and 0.25.
            Assert.Equal(new List<float> { 1, 0, 0.25f }, M.ReMapNomalize(new List<float> { 6, 2, 3 }));
            // GetDomain returns the min and then the max; the int array form yields doubles.
            Assert.Equal(new List<double> { -3, 7 }, M.GetDomain(new List<double> { 1, 7, -3 }));
            Assert.Equal(new List<float> { -3, 7 }, M.GetDomain(new List<float> { 1, 7, -3 }));
            Assert.Equal(new List<double> { -3, 7 }, M.GetDomain(new[] { 1, 7, -3 }));
            Assert.Equal(new List<int> { -3, 7 }, M.GetDomain(new List<int> { 1, 7, -3 }));

            Assert.Equal(7.5, M.Lerp(5, 10, 0.5));
            Assert.Equal(10, M.Clamp(12, 0, 10));
            Assert.Equal(0, M.Clamp(-2, 0, 10));
            Assert.Equal(4, M.Clamp(4, 0, 10));
            // SmoothStep clamps to 0 and 1 outside its edges and gives 0.5 halfway between them.
            Assert.Equal(0, M.SmoothStep(2, 4, 1));
            Assert.Equal(0.5, M.SmoothStep(2, 4, 3));
            Assert.Equal(1, M.SmoothStep(2, 4, 5));
            // Five samples spread evenly over the values 0, 10 and 20 give 0, 5, 10, 15 and 20.
            Assert.Equal(new List<double> { 0, 5, 10, 15, 20 }, M.GetInterpolatedArray(new List<double> { 0, 10, 20 }, 5));
        }

        [Fact]
        public void AnglesDistancesAndGlobeRemaps()
        {
            Assert.Equal(Math.PI, M.Radians(180));
            Assert.Equal(180, M.Degrees(Math.PI));
            // Offsets of 3 and 4 give a distance of 5, which squared is 25.
            Assert.Equal(5, M.GetDistance(1, 1, 1, 4, 5, 1));
            Assert.Equal(25, M.GetDistance2(1, 1, 1, 4, 5, 1));
            // One degree of separation on the equator is 6378137·π/180 metres, about 111 319. Two
            // identical points give 0.
            Assert.Equal(6378137 * Math.PI / 180, M.RemapMeterFromGPSPos(0, 0, 1, 0), 6);
            Assert.Equal(6378137 * Math.PI / 180, M.RemapMeterFromGPSPos(0, 10, 0, 11), 6);
            Assert.Equal(0, M.RemapMeterFromGPSPos(37.5, 127, 37.5, 127));

            // Longitude 0 lands at the middle of 0..360, and latitude 0 lands at the middle of
            // 0..180.
            Assert.Equal(180, M.RemapLongToSurface(0, 0, 360));
            Assert.Equal(90, M.RemapLatToSurface(0, 0, 180));
            // In the normal forms, (90 + 180)/360 = 0.75 and (−45 + 90)/180 = 0.25.
            Assert.Equal(0.75, M.RemapLongToSurfaceNormal(90));
            Assert.Equal(0.25, M.RemapLatToSurfaceNormal(-45));
            Assert.Equal(-Math.PI, M.RemapLong(0), 12);
            Assert.Equal(Math.PI / 2, M.RemapLat(0), 12);
            // The radius is √(A/π) from an area and C/(2π) from a circumference.
            Assert.Equal(2, M.GetRadiusByArea(4 * Math.PI), 12);
            Assert.Equal(1, M.GetRadiusByCircumference(2 * Math.PI), 12);
        }

        [Fact]
        public void ShufflesKeepEachItemOnceAndIndexAscends()
        {
            for (int run = 0; run < 5; run++)
            {
                int[] arr = Enumerable.Range(1, 8).ToArray();
                Assert.Equal(Enumerable.Range(1, 8), M.ShuffleArray(arr).OrderBy(i => i));
                var list = Enumerable.Range(1, 8).ToList();
                Assert.Equal(Enumerable.Range(1, 8), M.ShuffleList(list).OrderBy(i => i));
                Assert.Equal(Enumerable.Range(1, 8), M.Shuffle(Enumerable.Range(1, 8).ToList()).OrderBy(i => i));
            }
            // Indices sorted by value: 1 (value 1), 2 (value 2), 0 (value 3).
            Assert.Equal(new List<int> { 1, 2, 0 }, M.GetIndexAscending(new List<double> { 3, 1, 2 }));
        }

        [Fact]
        public void NextGridStepFollowsTheDirection()
        {
            var o = new NVector3d(5, 5, 0);
            // The eight neighbours of (5, 5) at offsets of 4, each with the expected step signs in
            // u and v.
            var steps = new (double x, double y, int u, int v)[]
            {
                (9, 5, 1, 0), (9, 9, 1, 1), (5, 9, 0, 1), (1, 9, -1, 1),
                (1, 5, -1, 0), (1, 1, -1, -1), (5, 1, 0, -1), (9, 1, 1, -1),
            };
            foreach (var s in steps)
            {
                Assert.Equal(new List<int> { s.u, s.v }, M.GetNextUVfromTwoPoints(o, new NVector3d(s.x, s.y, 0)));
                // Degrees come from atan2, so they lie in the range −180..180.
                double degree = Math.Atan2(s.y - 5, s.x - 5) * 180 / Math.PI;
                Assert.Equal(new List<int> { s.u, s.v }, M.GetNextUVfromDegrre(degree));
            }
            // An angle of −170 gives the −x step (−1, 0).
            Assert.Equal(new List<int> { -1, 0 }, M.GetNextUVfromDegrre(-170));
            // 270 lies outside the range of atan2 and gives (0, 0).
            Assert.Equal(new List<int> { 0, 0 }, M.GetNextUVfromDegrre(270));
        }

        [Fact]
        public void UnitConversionsRoundTrip()
        {
            Assert.Equal(25.4, Unit.InchToMM(1));
            // Round trips compare to five decimals to allow for rounding in the constants.
            Assert.Equal(1, Unit.MMToInch(Unit.InchToMM(1)), 5);
            Assert.Equal(1, Unit.MeterToInch(Unit.InchToMeter(1)), 5);
            Assert.Equal(1, Unit.PyungToSquareFeet(Unit.SquareFeetToPyung(1)), 5);
            Assert.Equal(1, Unit.SquareMeterToSquareFeet(Unit.SquareFeetToSquareMeter(1)), 5);
            Assert.Equal(1609.34, Unit.MileToMeter(1));
            Assert.Equal(1, Unit.MeterToMile(Unit.MileToMeter(1)), 5);
            // 9.80665 N is one kilogram-force.
            Assert.Equal(1, Unit.GetKilogramFromNewton(9.80665), 12);
            Assert.Equal(9.80665, Unit.GetNewtonFromKilogram(1));
            // The NMath wrappers give the same values as Unit.
            Assert.Equal(Unit.MeterToMile(1000), M.ReMapMileFromMeter(1000));
            Assert.Equal(Unit.MileToMeter(2), M.ReMapMeterFromMile(2));
            Assert.Equal(1, M.GetKilogramFromNewton(M.GetNewtonFromKilogram(1)), 12);
        }
    }
}
