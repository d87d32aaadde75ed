/*
 * Checks NVector3d arithmetic, angles and rotation about z, polygon area and containment, segment
 * intersection, bounding boxes, point-list helpers, falloff fields and text output. Many asserts
 * test whether an operation changes its receiver or its arguments. Instance methods such as Add
 * change the vector they are called on, while the static forms return a new one. Vec compares all
 * three components to nine decimals, and Square builds a fresh 10 × 10 square on each call, so
 * changes made in one test cannot carry over to another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using JALVETEC.Core.NGeometry;
using Xunit;

namespace JALVETEC.Core.Tests
{
    public class GeometryTests
    {
        static void Vec(double x, double y, double z, NVector3d v)
        {
            Assert.Equal(x, v.x, 9);
            Assert.Equal(y, v.y, 9);
            Assert.Equal(z, v.z, 9);
        }

        static List<NVector3d> Square() => new List<NVector3d>
        {
            new NVector3d(0, 0, 0), new NVector3d(10, 0, 0), new NVector3d(10, 10, 0), new NVector3d(0, 10, 0)
        };

        [Fact]
        public void InstanceArithmeticChangesItselfAndStaticArithmeticDoesNot()
        {
            var a = new NVector3d(1, 2, 3);
            var b = new NVector3d(4, 5, 6);
            Vec(5, 7, 9, NVector3d.Add(a, b));
            Vec(-3, -3, -3, NVector3d.Sub(a, b));
            Vec(2, 4, 6, NVector3d.Scale(a, 2));
            // The static forms leave a at (1, 2, 3).
            Vec(1, 2, 3, a);

            // Add changes a to (5, 7, 9) and returns a separate object, so writing copy.x leaves
            // a.x at 5.
            var copy = a.Add(b);
            Vec(5, 7, 9, a);
            copy.x = 100;
            Assert.Equal(5, a.x);
            // Sub brings a back to (1, 2, 3). Mult then acts only on the returned copy, so a stays
            // at (1, 2, 3).
            a.Sub(b).Mult(10);
            Vec(1, 2, 3, a);
            a.Mult(2); Vec(2, 4, 6, a);
            a.Scale(0.5); Vec(1, 2, 3, a);
            a.Div(2); Vec(0.5, 1, 1.5, a);
            // Division is per component: (0.5/0.5, 1/2, 1.5/3) = (1, 0.5, 0.5).
            a.Div(new NVector3d(0.5, 2, 3)); Vec(1, 0.5, 0.5, a);

            var n = new NVector3d(3, 0, 4);
            // (3, 0, 4) has length 5. Normalize returns (0.6, 0, 0.8) and leaves n alone, while
            // Unitize rescales n itself.
            Vec(0.6, 0, 0.8, NVector3d.Normalize(n));
            Vec(3, 0, 4, n);
            n.Unitize();
            Vec(0.6, 0, 0.8, n);

            Vec(0, 0, 1, NVector3d.CrossProduct(new NVector3d(1, 0, 0), new NVector3d(0, 1, 0)));
            // Swapping the operands flips the sign of the cross product.
            Vec(0, 0, -1, new NVector3d(0, 1, 0).CrossProduct(new NVector3d(1, 0, 0)));
            // 1·4 + 2·5 + 3·6 = 32.
            Assert.Equal(32, NVector3d.DotProduct(new NVector3d(1, 2, 3), b));
            Assert.Equal(5, NVector3d.Distance(new NVector3d(0, 0, 0), new NVector3d(3, 4, 0)));
            Assert.Equal(25, new NVector3d(0, 0, 0).Distance2(new NVector3d(3, 4, 0)));

            // Clone gives an independent copy, and DeepCopy compares equal to its source.
            var c = b.Clone();
            c.x = 0;
            Assert.Equal(4, b.x);
            Assert.True(NVector3d.DeepCopy(b).Equals(b));
            Vec(2.5, 3.5, 4.5, NVector3d.MidVec(new NVector3d(1, 2, 3), b));
            // MidVecGeo averages x and y but sets z to 0, while MidVec averages all three
            // components.
            Vec(3, 3, 0, NVector3d.MidVecGeo(new NVector3d(2, 2, 5), new NVector3d(4, 4, 5)));
        }

        [Fact]
        public void AnglesAndRotationAboutZ()
        {
            Assert.Equal(90, NVector3d.GetAngleByTwoVectors(new NVector3d(1, 0, 0), new NVector3d(0, 3, 0)), 9);
            // Measured counterclockwise from +x in degrees, so (−1, 1) is 135.
            Assert.Equal(135, NVector3d.GetRotationByWorldCoodinate(new NVector3d(-1, 1, 0)), 9);

            var v0 = new NVector3d(1, 1, 0);
            var v1 = new NVector3d(2, 1, 0);
            // Both calls give the same result and v1 is unchanged afterwards, so the call keeps
            // its arguments intact. Going from (1, 1) to (2, 1) along +x gives 0.
            Assert.Equal(0, NVector3d.GetRotationByWorldCoodinateByTwo(v0, v1), 9);
            Assert.Equal(0, NVector3d.GetRotationByWorldCoodinateByTwo(v0, v1), 9);
            Vec(2, 1, 0, v1);
            // The sign is the reverse of atan2: a step toward +y gives −90 and a step toward −y
            // gives +90.
            Assert.Equal(-90, NVector3d.GetRotationByWorldCoodinateByTwo(new NVector3d(0, 0, 0), new NVector3d(0, 5, 0)), 9);
            Assert.Equal(90, NVector3d.GetRotationByWorldCoodinateByTwo(new NVector3d(0, 0, 0), new NVector3d(0, -5, 0)), 9);

            // Returns radians: π/2 for a step straight along +y.
            Assert.Equal(Math.PI / 2, NVector3d.GetDegreeBetweenPoints(new NVector3d(1, 1, 0), new NVector3d(1, 2, 0)), 9);
            // The result is π/2 toward +x and 0 toward +y, so it is measured from the +y axis.
            Assert.Equal(Math.PI / 2, NVector3d.GetAngleBetween(new NVector3d(0, 0, 0), new NVector3d(1, 0, 0)), 9);
            Assert.Equal(0, NVector3d.GetAngleBetween(new NVector3d(0, 0, 0), new NVector3d(0, 1, 0)), 9);

            // Rotating about z by π/2 takes (1, 0) to (0, 1) and keeps z at 7.
            Vec(0, 1, 7, NVector3d.ComputeRotateVec(new NVector3d(1, 0, 7), Math.PI / 2));
            var rotated = NVector3d.ComputeRotateVecs(new List<NVector3d> { new NVector3d(1, 0, 0), new NVector3d(0, 1, 0) }, Math.PI);
            Vec(-1, 0, 0, rotated[0]);
            Vec(0, -1, 0, rotated[1]);

            Assert.Equal(Math.PI / 2, new NVector3d(0, 1, 0).GetAngle(), 9);
            Assert.Equal(180, new NVector3d(-1, 0, 0).GetAngleDegree(), 9);
        }

        [Fact]
        public void PolygonAreaContainmentAndCentre()
        {
            // The area is the same for both windings, and an empty list gives 0.
            Assert.Equal(100, NVector3d.GetArea(Square()));
            Assert.Equal(100, NVector3d.GetArea(Enumerable.Reverse(Square()).ToList()));
            Assert.Equal(0, NVector3d.GetArea(new List<NVector3d>()));
            Assert.True(NVector3d.IsInsideOfVecs(new NVector3d(5, 5, 0), Square()));
            Assert.False(NVector3d.IsInsideOfVecs(new NVector3d(15, 5, 0), Square()));
            // Every point must be inside. Since (9, 11) lies above the square, the whole list
            // fails.
            Assert.True(NVector3d.IsInsideOfVecsWtihVecs(new List<NVector3d> { new NVector3d(1, 1, 0), new NVector3d(9, 9, 0) }, Square()));
            Assert.False(NVector3d.IsInsideOfVecsWtihVecs(new List<NVector3d> { new NVector3d(1, 1, 0), new NVector3d(9, 11, 0) }, Square()));
            Vec(5, 5, 0, NVector3d.GetCenterVecFromVecs(Square()));
        }

        [Fact]
        public void SegmentIntersection()
        {
            var a0 = new NVector3d(0, 0, 0);
            var a1 = new NVector3d(2, 2, 0);
            // The diagonals of the 2 × 2 square cross at (1, 1).
            Vec(1, 1, 0, NVector3d.CheckLineIntersection(a0, a1, new NVector3d(0, 2, 0), new NVector3d(2, 0, 0)));
            // Returns null for a parallel segment, for one that only touches at the end (2, 2),
            // and for one that misses.
            Assert.Null(NVector3d.CheckLineIntersection(a0, a1, new NVector3d(1, 0, 0), new NVector3d(3, 2, 0)));
            Assert.Null(NVector3d.CheckLineIntersection(a0, a1, new NVector3d(2, 2, 0), new NVector3d(3, 0, 0)));
            Assert.Null(NVector3d.CheckLineIntersection(a0, a1, new NVector3d(3, 0, 0), new NVector3d(4, -1, 0)));

            Vec(1, 1, 0, NVector3d.segment_intersection(a0, a1, new NVector3d(0, 2, 0), new NVector3d(2, 0, 0)));
            // Unlike CheckLineIntersection, segment_intersection reports the shared endpoint (2,
            // 2).
            Vec(2, 2, 0, NVector3d.segment_intersection(a0, a1, new NVector3d(2, 2, 0), new NVector3d(3, 0, 0)));
            Assert.Null(NVector3d.segment_intersection(a0, a1, new NVector3d(3, 0, 0), new NVector3d(4, -1, 0)));
            Assert.Null(NVector3d.segment_intersection(a0, a1, new NVector3d(1, 0, 0), new NVector3d(3, 2, 0)));

            // In the order a0, a1, (2, 0), (0, 2), edges 0–1 and 2–3 cross at (1, 1). Neighbouring
            // edges that only share a vertex add no hit.
            var bowtie = new List<NVector3d> { a0, a1, new NVector3d(2, 0, 0), new NVector3d(0, 2, 0) };
            var hits = NVector3d.GetVecFromIntersection(bowtie);
            Assert.Single(hits);
            Vec(1, 1, 0, hits[0]);
            // A polygon whose edges never cross yields null rather than an empty list.
            Assert.Null(NVector3d.GetVecFromIntersection(Square()));
        }

        [Fact]
        public void BoundingBoxes()
        {
            var box = NVector3d.GetBoundingVecs(new NVector3d(3, 4, 1), new NVector3d(1, 2, 5));
            // Corners come in the order min-min, max-min, max-max, min-max in x and y, each at z =
            // 1.
            Vec(1, 2, 1, box[0]); Vec(3, 2, 1, box[1]); Vec(3, 4, 1, box[2]); Vec(1, 4, 1, box[3]);

            // Width runs along +x and height along +y, so a height of −2 puts the far corners at y
            // = −1.
            var rect = NVector3d.GetBoundaryByVecWidthHeight(new NVector3d(1, 1, 2), 3, -2);
            Vec(1, 1, 2, rect[0]); Vec(4, 1, 2, rect[1]); Vec(4, -1, 2, rect[2]); Vec(1, -1, 2, rect[3]);

            var pts = new List<NVector3d> { new NVector3d(1, -2, 3), new NVector3d(-4, 5, 0), new NVector3d(2, 0, -1) };
            // Both return the per-component minimum and then the per-component maximum over all
            // points.
            foreach (var minMax in new[] { NVector3d.GetBoundingByVecs(pts), NVector3d.GetMinMaxVecFromVecs(pts) })
            {
                Vec(-4, -2, -1, minMax[0]);
                Vec(2, 5, 3, minMax[1]);
            }
        }

        [Fact]
        public void PointListsDivideMoveAndThinOut()
        {
            var divided = NVector3d.DivideByNum(new NVector3d(0, 0, 0), new NVector3d(10, 5, 0), 5);
            // Gives five points from the start in steps of (2, 1); the end point itself is not
            // included.
            Assert.Equal(new[] { 0.0, 2, 4, 6, 8 }, divided.Select(v => v.x));
            Assert.Equal(4, divided[4].y);
            Assert.Empty(NVector3d.DivideByNum(new NVector3d(0, 0, 0), new NVector3d(10, 5, 0), 0));

            var moved = NVector3d.ComputeMoveVecs(Square(), new NVector3d(1, 2, 3));
            Vec(11, 12, 3, moved[2]);

            var pts = new List<NVector3d> { new NVector3d(0, 0, 0), new NVector3d(5, 0, 0), new NVector3d(12, 0, 0) };
            // A point is dropped when it lies within the distance of a point already kept. 5 lies
            // 5 from 0 and is dropped. 12 is kept even though it is 7 from 5, because 5 was
            // already dropped.
            Assert.Equal(new[] { 0.0, 12 }, NVector3d.RemoveVecsWithinDis(pts, 10).Select(v => v.x));
            Assert.Equal(3, NVector3d.RemoveVecsWithinDis(pts, 1).Count);
            // The kept entries are the original instances.
            Assert.Same(pts[1], NVector3d.RemoveVecsWithinDis(pts, 1)[1]);
        }

        [Fact]
        public void FalloffFieldsLeaveTheirArgumentsAndFadeWithDistance()
        {
            var attractor = new NVector3d(5, 0, 0);
            var near = new NVector3d(4, 0, 0);
            // At distance 1, with strength 2 and falloff 0.5, each field has size 2·e^(−0.5·d²) =
            // 2·e^(−0.5).
            double e = 2 * Math.Exp(-0.5);

            Assert.Equal(e, NVector3d.CalculateFalloff(near, attractor, 2, 0.5), 9);
            var attractors = new List<NVector3d> { attractor, new NVector3d(3, 0, 0) };
            // Both attractors are 1 away, so the sum is 2e. The repeated call and the check on
            // attractors[1] show the list is left as it was.
            Assert.Equal(2 * e, NVector3d.CalculateFalloffs(attractors, near, 2, 0.5), 9);
            Assert.Equal(2 * e, NVector3d.CalculateFalloffs(attractors, near, 2, 0.5), 9);
            Vec(3, 0, 0, attractors[1]);

            Vec(e, 0, 0, NVector3d.Attractor(near, attractor, 2, 0.5));
            // At distance 10 the size is 2·e^(−50), about 3.9e−22.
            Assert.InRange(NVector3d.Attractor(new NVector3d(-5, 0, 0), attractor, 2, 0.5).x, 1e-22, 1e-21);
            Vec(-e, 0, 0, NVector3d.Explosion(near, attractor, 2, 0.5));
            // Rotor turns the offset a quarter turn counterclockwise: offset (1, 0) gives +y, and
            // offset (0, 1) gives −x.
            Vec(0, e, 0, NVector3d.Rotor(new NVector3d(6, 0, 0), attractor, 2, 0.5));
            Vec(-e, 0, 0, NVector3d.Rotor(new NVector3d(5, 1, 0), attractor, 2, 0.5));
            Vec(5, 0, 0, attractor);
            Vec(4, 0, 0, near);

            var p = new NVector3d(2, 0, 0);
            // FadeExp has no strength factor: at distance 2 it is e^(−0.5·4) = e^(−2).
            Assert.Equal(Math.Exp(-2), p.FadeExp(NVector3d.Origin(), 0.5), 9);
            Vec(2, 0, 0, p);

            var v = new NVector3d(1, -1, 0);
            // Reflecting about the normal (0, 1, 0) flips y. The third argument scales the result,
            // and v stays unchanged.
            Vec(1, 1, 0, NVector3d.Reflect(v, new NVector3d(0, 1, 0)));
            Vec(2, 2, 0, NVector3d.Reflect(v, new NVector3d(0, 1, 0), 2));
            Vec(1, -1, 0, v);
        }

        [Fact]
        public void VectorAsTextAndArray()
        {
            var v = new NVector3d(1, 2, 3);
            // ToString, string interpolation and string.Join all produce the same text.
            Assert.Equal("x: 1 , y: 2, z: 3", v.ToString());
            Assert.Equal("x: 1 , y: 2, z: 3", $"{v}");
            Assert.Equal("[x: 1 , y: 2, z: 3]", "[" + string.Join(";", new object[] { v }) + "]");

            var json = JsonDocument.Parse(new NVector3d(1.5, -2, 0.25).ToJSON()).RootElement;
            Assert.Equal((1.5, -2.0, 0.25), (json.GetProperty("x").GetDouble(), json.GetProperty("y").GetDouble(), json.GetProperty("z").GetDouble()));
            Assert.Equal(new[] { 1.0, 2, 3 }, v.ToFloat32Array());
        }
    }
}
