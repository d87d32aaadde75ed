/*
 * Represents a point or direction as a mutable NVector3d with public x, y and z, and gathers
 * static geometry helpers around it: vector arithmetic, angles, rotation about the z axis, polygon
 * area and containment, segment intersection, bounding boxes, thinning of close points and
 * exponential falloff fields. Most static helpers build and return new vectors. Instance
 * arithmetic such as Add, Sub, Mult, Div and Normalize changes the vector itself and then returns
 * a separate copy; static helpers leave their arguments as they were. Polygon, intersection,
 * rotation and angle helpers read only x and y, and either carry z along or set it to 0.
 * RemoveVecsWithinDis is the only code that reads or writes the per-vector keep flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVETEC.Core.NUtility;
using JALVETEC.Core.NUtility.NMath;
namespace JALVETEC.Core.NGeometry
{ 
    public class NVector3d : Object
    {
        private object parent;
        public double x = 0;
        public double y = 0;
        public double z = 0;
        double w = 0;
        double lon = 0;
        double lat = 0;
        double ele = 0;
        double proX = 0;
        double proY = 0;
        double proZ = 0;
        double alt = 0;
        /// <summary>
        /// Keep flag for RemoveVecsWithinDis: that method sets it to true on each vector of its list,
        /// then to false when the vector lies too close to an earlier kept one.
        /// </summary>
        private bool keep = true;

        /// <summary>
        /// Even-odd ray test in the xy plane. It walks each edge (j, i) of the closed polygon,
        /// counts the edges that straddle the point's y and cross to the right of it, and flips
        /// inside on each one. For the square (0,0),(10,0),(10,10),(0,10) and the point (5,5), only
        /// the edge at x=10 crosses, so the result is true. A horizontal edge fails the straddle
        /// test first, so its zero y difference is never divided by. A point exactly on an edge may
        /// land either way.
        /// </summary>
        public static bool IsInsideOfVecs(NVector3d v, List<NVector3d> vecs) {
            double x = v.x, y = v.y;
            bool inside = false;
            for (int i = 0, j = vecs.Count - 1; i < vecs.Count; j = i++)
            {
                 double xi = vecs[i].x, yi = vecs[i].y;
               double xj = vecs[j].x, yj = vecs[j].y;

                bool intersect = ((yi > y) != (yj > y))
                    && (x < (xj - xi) * (y - yi) / (yj - yi) + xi);
                if (intersect) {
                    inside = !inside;
                }
            }
            return inside;
        }


        /// <summary>
        /// Negates a copy v' of v, so the caller's vector is left as it was. It then
        /// returns strength * (2(v'·n)n - v'), which equals the mirror image v - 2(v·n)n when n has
        /// unit length. Example: v=(1,-1,0) and n=(0,1,0) give v'=(-1,1,0), a dot product of 1 and
        /// the result (1,1,0).
        /// </summary>
        public static NVector3d Reflect(NVector3d v, NVector3d n, double strength = 1.0) {

            v = v.Clone();
            v.x *= -1;
            v.y *= -1;
            v.z *= -1;
        
            var dot = DotProduct(v, n);
           return new NVector3d(
            (2 * dot * n.x - v.x) * strength,
            (2 * dot * n.y - v.y) * strength,
            (2 * dot * n.z - v.z) * strength
            );
        }
        /// <summary>
        /// Returns n evenly spaced points that start at v0 and step toward v1 without including v1.
        /// For example, v0=(0,0,0), v1=(10,0,0) and n=5 give x = 0, 2, 4, 6, 8. For n of 0 or less
        /// the loop never runs and the list is empty.
        /// </summary>
        public static List<NVector3d> DivideByNum(NVector3d v0, NVector3d v1, int n = 5)
        {
            List<NVector3d> recVecs = new List<NVector3d>();
            double dx = (v1.x - v0.x) / n;
            double dy = (v1.y - v0.y) / n;
            double dz = (v1.z - v0.z) / n;

            for (int i = 0; i < n; i++) {
                double x1 = v0.x + dx * i;
                double y1 = v0.y + dy * i;
                double z1 = v0.z + dz * i;
                recVecs.Add(new NVector3d(x1, y1, z1));

            }
            return recVecs;

        }
        /**
         * Gets the area of a polygon
         * @returns {number} The area of the polygon
         */
        public static double GetArea(List<NVector3d> vs) {
            // Shoelace formula: for each edge from vertex i to the next (the last vertex wraps to
            // index 0), it adds half of x_i*y_next - x_next*y_i. Math.Abs drops the sign that
            // depends on winding order. For the square (0,0),(10,0),(10,10),(0,10) the terms are
            // 0, 100, 100 and 0, halved to 100. Only x and y count, and an empty list gives 0.
            double area = 0;
            for (int i = 0,j = vs.Count; i < j; i++)
            {
                  double xi = vs[i].x;
                    double yii = vs[i==vs.Count-1?0:i+1].y;

                  double xii = vs[i == vs.Count - 1 ? 0 : i + 1].x;
                    double yi = vs[i].y;

                area += xi * yii * 0.5;
                area -= xii * yi * 0.5;
            }
            return Math.Abs(area);
        }


        /// <summary>
        /// Returns d * strength * exp(-falloff * d²), where d is the distance from pt to attractor.
        /// The value is 0 at d=0, peaks at d = 1/sqrt(2*falloff) and then decays. Example: d=1,
        /// strength 2 and falloff 0.5 give 2 * e^-0.5 ≈ 1.21.
        /// </summary>
        public static double CalculateFalloff(NVector3d pt, NVector3d attractor, double strength,double falloff) {
            NVector3d v = Sub(attractor, pt);
            var d = v.Length();
            return d * (strength * Math.Exp(-falloff * d * d));
        }

		/// <summary>
		/// Points from pt toward attractor, with a magnitude set by strength and falloff. A zero
		/// offset makes Unitize divide by zero and gives NaN components.
		/// </summary>
		public static NVector3d Attractor(NVector3d pt, NVector3d attractor, double strength, double falloff) {
            NVector3d v= Sub(attractor, pt);
			var d = v.Length();

            v.Unitize();
            return  v.Mult(strength * Math.Exp(-falloff * d * d));
		
		}

        /* p5.Vectors eu extensions*/
        public static NVector3d Explosion(NVector3d pt, NVector3d Explosion, double strength, double falloff)
        {
            // Same construction as Attractor with the sign flipped, so the result points from the
            // explosion centre toward pt, away from the centre.
            NVector3d v = Sub(Explosion, pt);
            var d = v.Length();

            v.Unitize();
            return v.Mult(-(strength * Math.Exp(-falloff * d * d)));

        }

        public static NVector3d Rotor(NVector3d pt, NVector3d rotor, double strength, double falloff)
        {
            // Same construction as Attractor, with the direction crossed with the z axis, so points
            // swirl counter-clockwise round the rotor: a point east of it is pushed north.
            NVector3d v = Sub(rotor, pt);
            var d = v.Length();
            v.Unitize();

            return CrossProduct(v, ZAxis()).Mult(strength * Math.Exp(-falloff * d * d));

        }
        /// <summary>
        /// Squared Euclidean distance over x, y and z, which avoids the square root when distances
        /// are only compared.
        /// </summary>
        public static double Distance2(NVector3d v1, NVector3d v2) {

            return (v1.x - v2.x) * (v1.x - v2.x) + (v1.y - v2.y) * (v1.y - v2.y) + (v1.z - v2.z) * (v1.z - v2.z);
        
        }


        /// <summary>
        /// Translates every point by vec into a new list and leaves the input points unchanged.
        /// </summary>
        public static List<NVector3d> ComputeMoveVecs(List<NVector3d> vecs, NVector3d vec) {
            List<NVector3d> newVecs = new List<NVector3d>();
            for (int i = 0; i < vecs.Count; i++) {
                newVecs.Add(ComputeMoveVec(vecs[i], vec));
            }

            return newVecs;
        }

        


        public static NVector3d ZAxis()
        {

            return new NVector3d(0d, 0d, 1.0);
        }
        private bool isModified = false;


        public static NVector3d ComputeMoveVec(NVector3d pt, NVector3d vec) {
            return new NVector3d(vec.x+pt.x,vec.y+pt.y,vec.z+pt.z);
        }



        /// <summary>
        /// Rotates each point about the z axis by angle radians into a new list.
        /// </summary>
        public static List<NVector3d> ComputeRotateVecs(List<NVector3d> vecs, double angle) {
            List<NVector3d> newVecs = new List<NVector3d>();
            for (int i = 0; i < vecs.Count; i++) {
                newVecs.Add(ComputeRotateVec(vecs[i],angle));
            }

            return newVecs;
        }

        /// <summary>
        /// Counter-clockwise rotation about the origin in the xy plane, with the angle in radians
        /// and z kept. For example, (1,0,0) rotated by π/2 gives about (0,1,0), with a tiny
        /// rounding error in x.
        /// </summary>
        public static NVector3d ComputeRotateVec(NVector3d v, double angle)
        {
            double cosTheta = Math.Cos(angle);
            double sinTheta = Math.Sin(angle);
            double newX = v.x * cosTheta - v.y * sinTheta;
            double newY = v.x * sinTheta + v.y * cosTheta;
            return new NVector3d(newX, newY, v.z);
        }

        //get fallofs from attractor.
        public static double CalculateFalloffs(List<NVector3d> pts,NVector3d pt, double s, double f)
        {
            // Sums CalculateFalloff from pt to each attractor in pts; an empty list gives 0.
            double sum = 0;
            foreach (var p in pts) {
                var fal= CalculateFalloff(pt, p, s, f);
                sum+=fal;
            }
            return sum;
        }
        /// <summary>
        /// Unsigned angle between the vectors, taken from the arccosine of their dot product
        /// divided by the product of their lengths. A zero-length vector divides by zero and yields
        /// NaN.
        /// </summary>
        public static double GetDegreeFromDotProduct(NVector3d v0,NVector3d v1)
        {
            return JALVETEC.Core.NUtility.NMath.NMath.Degrees(Math.Acos(GetDotProduct(v0, v1) / (v0.Length() * v1.Length())));
        }

        public static double GetDotProduct(NVector3d v0, NVector3d v1)
        {
            return v0.x * v1.x + v0.y * v1.y + v0.z * v1.z;
        
        }
        /// <summary>
        /// Returns radians from Math.Atan2 in (-π, π], measured from the +x axis to the direction
        /// a→b. For example, b-a = (0,1) gives π/2.
        /// </summary>
        public static double GetDegreeBetweenPoints(NVector3d a,NVector3d b)
        {
            double dy = b.y - a.y;
            double dx = b.x - a.x;
            return Math.Atan2(dy, dx);
        }
        /// <summary>
        /// Swaps Atan2's arguments, so the angle in radians is measured from the +y axis toward +x.
        /// For example, v1-v0 = (1,0) gives π/2 and (0,1) gives 0.
        /// </summary>
        public static double GetAngleBetween(NVector3d v0, NVector3d v1)
        {

            return Math.Atan2(v1.x - v0.x, v1.y - v0.y);
        }

        /// <summary>
        /// Cosine of the angle, computed as the dot product of the two normalized copies, in [-1,
        /// 1] up to rounding. Normalize on a zero vector yields NaN.
        /// </summary>
        public static double GetCosAngleByTwoVectors(NVector3d v0,NVector3d v1)
        {

            return
                DotProduct(Normalize(v0),
                           Normalize(v1));
        }
        public static double GetAngleByTwoVectorsRadian(NVector3d v0, NVector3d v1)
        {

            return Math.Acos(GetCosAngleByTwoVectors(v0, v1));
        }
        /// <summary>
        /// Returns degrees in [0, 180]. The angle is unsigned, so it cannot tell clockwise from
        /// counter-clockwise.
        /// </summary>
        public static double GetAngleByTwoVectors(NVector3d v0, NVector3d v1)
        {
            return GetAngleByTwoVectorsRadian(v0, v1) * 180 / Math.PI;
        }
        /// <summary>
        /// Unsigned angle in degrees between v and the +x axis.
        /// </summary>
        public static double GetRotationByWorldCoodinate(NVector3d v)
        {
            NVector3d xAxis = new NVector3d(1, 0, 0);
            return GetAngleByTwoVectors(xAxis, v);
        }
        /// <summary>
        /// Signed angle in degrees of the direction v0→v1 against +x. The sign is flipped when that
        /// direction has positive y, so (0,0)→(0,5) gives -90 and (0,0)→(0,-5) gives 90. A
        /// direction with y of 0 stays non-negative: 0 or 180.
        /// </summary>
        public static double GetRotationByWorldCoodinateByTwo(NVector3d v0,NVector3d v1)
        {
            NVector3d v = Sub(v1, v0);
            NVector3d xAxis = new NVector3d(1, 0, 0);
            if (v.y > 0)
            {
                return GetAngleByTwoVectors(xAxis, v) * -1;
            }
            else
            {
                return GetAngleByTwoVectors(xAxis, v);
            }
            
        }

        /// <summary>
        /// Sorts each coordinate of the two corners into a min and a max. It then returns the four
        /// corners of the resulting rectangle, starting at (minx, miny) and going counter-clockwise
        /// in the xy plane, all lying at the minimum z.
        /// </summary>
        public static List<NVector3d> GetBoundingVecs(NVector3d v0, NVector3d v1)
        {
            List<NVector3d> vecs = new List<NVector3d>();
            double minx = 0, miny = 0, minz = 0;
            if (v0.x < v1.x) minx = v0.x;
            else minx = v1.x;

            if (v0.y < v1.y) miny = v0.y;
            else miny = v1.y;

            if (v0.z < v1.z) minz = v0.z;
            else minz = v1.z;


            NVector3d v0_
                = new NVector3d(minx, miny, minz);

            double maxx = 0, maxy = 0, maxz = 0;
            if (v0.x > v1.x) maxx = v0.x;
            else maxx = v1.x;

            if (v0.y > v1.y) maxy = v0.y;
            else maxy = v1.y;

            if (v0.z > v1.z) maxz = v0.z;
            else maxz = v1.z;


            NVector3d v1_
                = new NVector3d(maxx, maxy, maxz);


            vecs.Add(new NVector3d(v0_.x, v0_.y, v0_.z));

            vecs.Add(new NVector3d(v1_.x, v0_.y, v0_.z));

            vecs.Add(new NVector3d(v1_.x, v1_.y, v0_.z));

            vecs.Add(new NVector3d(v0_.x, v1_.y, v0_.z));

            return vecs;

        }

        /// <summary>
        /// Returns a rectangle with v as its lower-left corner, in the order v, +width,
        /// +width+height, +height, all at v.z. A negative width or height flips the rectangle to
        /// the other side of v.
        /// </summary>
        public static List<NVector3d> GetBoundaryByVecWidthHeight(NVector3d v, double width, double height)
        {
            List<NVector3d> vecs = new List<NVector3d>();
            vecs.Add(new NVector3d(v.x, v.y, v.z));

            vecs.Add(new NVector3d(v.x + width, v.y, v.z));

            vecs.Add(new NVector3d(v.x + width, v.y + height, v.z));

            vecs.Add(new NVector3d(v.x, v.y + height, v.z));

            return vecs;
        }
        
        /// <summary>
        /// Returns [min corner, max corner] of the axis-aligned box over all points. Starting from
        /// double.MaxValue and double.MinValue (the most negative double) lets the first point set
        /// both. An empty list returns those starting values unchanged, with min above max.
        /// </summary>
        public static List<NVector3d> GetBoundingByVecs(List<NVector3d> vs) {
            List<NVector3d> ress = new List<NVector3d>();

            double minx = double.MaxValue;
            double miny = double.MaxValue;
            double minz = double.MaxValue;

            double maxx = double.MinValue;
            double maxy = double.MinValue;
            double maxz = double.MinValue;

            for (int i = 0;i< vs.Count;i++)
            {
                if (minx > vs[i].x)
                {
                    minx = vs[i].x;
                }
                if (miny > vs[i].y)
                {
                    miny = vs[i].y;
                }
                if (minz > vs[i].z)
                {
                    minz = vs[i].z;
                }

                if (maxx < vs[i].x)
                {
                    maxx = vs[i].x;
                }
                if (maxy < vs[i].y)
                {
                    maxy = vs[i].y;
                }
                if (maxz < vs[i].z)
                {
                    maxz = vs[i].z;
                }

            }
            ress.Add(new NVector3d(minx, miny, minz));
            ress.Add(new NVector3d(maxx, maxy, maxz));

            return ress;
        }
        /// <summary>
        /// Same result as GetBoundingByVecs: a two-item list of the minimum and maximum corner,
        /// with the same starting values returned for an empty list.
        /// </summary>
        public static List<NVector3d> GetMinMaxVecFromVecs(List<NVector3d> vs)
        {
            double minx = double.MaxValue;
            double miny = double.MaxValue;
            double minz = double.MaxValue;

            double maxx = double.MinValue;
            double maxy = double.MinValue;
            double maxz = double.MinValue;
            for (int i = 0; i < vs.Count; i++) {

                if (minx > vs[i].x)
                {
                    minx = vs[i].x;
                }
                if (miny > vs[i].y)
                {
                    miny = vs[i].y;
                }
                if (minz > vs[i].z)
                {
                    minz = vs[i].z;
                }

                if (maxx < vs[i].x)
                {
                    maxx = vs[i].x;
                }
                if (maxy < vs[i].y)
                {
                    maxy = vs[i].y;
                }
                if (maxz < vs[i].z)
                {
                    maxz = vs[i].z;
                }

            }

            return new List<NVector3d> { new NVector3d(minx, miny, minz), new NVector3d(maxx, maxy, maxz) };
        }

        /// <summary>
        /// Greedy thinning in list order: each point that is still kept marks every later point
        /// closer than tor as dropped, and a dropped point never marks others. With points at x =
        /// 0, 5 and 12 and tor 10, point 0 drops 5, point 5 is skipped, and 12 is 12 away from 0
        /// and stays, giving 0 and 12. Each call first marks every input vector kept, then writes
        /// the flags onto them, and the returned list holds those same instances.
        /// </summary>
        public static List<NVector3d> RemoveVecsWithinDis(List<NVector3d> vs,double tor=10 ) {
            List<NVector3d> newVecs = new List<NVector3d>();
            foreach (var v in vs) v.keep = true;
            for (int i = 0; i < vs.Count-1; i++) { 
                var v0 = vs[i];
                if (!v0.keep) continue;

                for (int j = i+1; j < vs.Count; j++) {
                    if (Distance(v0, vs[j]) < tor) {
                        vs[j].keep = false;
                    }
                }
            }
            for (int i = 0; i < vs.Count; i++)
            {
                if (vs[i].keep) {
                    newVecs.Add(vs[i]);
                }
            }

            return newVecs; 
        }
        /// <summary>
        /// True only when every point of vs passes the even-odd test against the polygon vecs. It
        /// stops at the first failure, and an empty vs returns true.
        /// </summary>
        public static bool IsInsideOfVecsWtihVecs(List<NVector3d> vs, List<NVector3d> vecs)
        {
            for (int i = 0; i < vs.Count; i++)
            {
                if (!IsInsideOfVecs(vs[i], vecs)) return false;
            }

            return true;
        }

        /// <summary>
        /// Arithmetic mean of the points (the vertex centroid, not the area centroid), built by
        /// adding into one accumulator and scaling by 1/count. An empty list gives 0 * infinity, so
        /// NaN components.
        /// </summary>
        public static NVector3d GetCenterVecFromVecs(List<NVector3d> vecs)
        {
             NVector3d centerPt = new NVector3d(0, 0, 0);
             for (int i = 0, j = vecs.Count; i < j; i++)
             {
               centerPt.Add(vecs[i]);
             }

             centerPt.Mult(1.0/vecs.Count);
            return centerPt;
        }

        public static NVector3d MidVecGeo(NVector3d p1, NVector3d p2)
        {
            return new NVector3d((p1.x + p2.x) * 0.5, (p1.y + p2.y) * 0.5, 0);
        }
        /// <summary>
        /// Parametric segment test in xy. s is the cross product of the two directions and is 0 for
        /// parallel or collinear segments, which return null. s_numer and t_numer become the
        /// parameters along p0→p1 and p2→p3, and both must lie strictly between 0 and 1, so
        /// segments that only touch at an endpoint do not count. Example: (0,0)-(2,2) with
        /// (0,2)-(2,0) gives s = -8, both parameters 0.5, and the point (1,1,0).
        /// </summary>
        public static NVector3d CheckLineIntersection(NVector3d p0, NVector3d p1, NVector3d p2, NVector3d p3)
        {

            var s = 0.0;
            var s_numer = 0.0;
            var t_numer = 0.0;
            bool chk1 = false;
            bool chk2 = false;

            s = (p3.y - p2.y) * (p1.x - p0.x) - (p3.x - p2.x) * (p1.y - p0.y);
            NVector3d ints = new NVector3d(0, 0, 0);
            if (s == 0)
            {
                return null;
            }

            s_numer = (p3.x - p2.x) * (p0.y - p2.y) - (p3.y - p2.y) * (p0.x - p2.x);

            t_numer = (p1.x - p0.x) * (p0.y - p2.y) - (p1.y - p0.y) * (p0.x - p2.x);

            s_numer = s_numer / s;

            t_numer = t_numer / s;

            ints.x = p0.x + s_numer * (p1.x - p0.x);

            ints.y = p0.y + s_numer * (p1.y - p0.y);

            if (s_numer > 0 && s_numer < 1)
            {

                chk1 = true;
            }

            if (t_numer > 0 && t_numer < 1)
            {

                chk2 = true;
            }

            if (chk1 & chk2)
            { return ints; }
            else
            { return null; }
        }

        /// <summary>
        /// Treats vs as an open polyline and tests each segment (i, i+1) against every later
        /// segment (j, j+1). Neighbouring segments share a vertex, which the strict bounds of
        /// CheckLineIntersection do not count. The closing edge from the last point back to the
        /// first is not tested. Returns null, not an empty list, when nothing crosses.
        /// </summary>
        public static List<NVector3d> GetVecFromIntersection(List<NVector3d> vs) {

            List<NVector3d> intsVecs = new List<NVector3d>();

            for (int i = 0; i<vs.Count-1; i++) {
                for (int j = i+1; j<vs.Count-1; j++)
                {
                    var its=CheckLineIntersection(vs[i],vs[i+1],vs[j],vs[j+1]);
                    if(its!=null)
                    intsVecs.Add(its);
                }
             
            }
            if (intsVecs.Count == 0) return null;
            return intsVecs;
        }

        /// <summary>
        /// Tolerance for between, so an intersection that lands just past a bound through rounding
        /// still counts.
        /// </summary>
        static double eps = 0.0000001;
        public static bool between(double a, double b, double c)
        {
            return a - eps <= b && b <= c + eps;
        }
        /// <summary>
        /// Intersects the infinite lines through v0-v1 and v2-v3 with the determinant formula. It
        /// keeps the point only if its x and y lie within both segments' ranges, inclusive and
        /// widened by eps. Parallel lines make the denominator 0, and the resulting NaN or infinity
        /// fails between, so null is returned. Unlike CheckLineIntersection, shared endpoints count
        /// as hits, and the result has z = 0.
        /// </summary>
        public static NVector3d segment_intersection(NVector3d v0,NVector3d v1,NVector3d v2,NVector3d v3)
        {
            var x = ((v0.x * v1.y - v0.y * v1.x) * (v2.x - v3.x) - (v0.x - v1.x) * (v2.x * v3.y - v2.y * v3.x)) /
                 ((v0.x - v1.x) * (v2.y - v3.y) - (v0.y - v1.y) * (v2.x - v3.x));
            var y = ((v0.x * v1.y - v0.y * v1.x) * (v2.y - v3.y) - (v0.y - v1.y) * (v2.x * v3.y - v2.y * v3.x)) /
      ((v0.x - v1.x) * (v2.y - v3.y) - (v0.y - v1.y) * (v2.x - v3.x));
            if (v0.x >= v1.x)
            {
                if (!between(v1.x, x, v0.x)) return null;
            }
            else
            {
                if (!between(v0.x, x, v1.x)) return null;

            }
            if (v0.y >= v1.y)
            {

                if (!between(v1.y, y, v0.y)) return null;
            }
            else
            {
                if (!between(v0.y, y, v1.y)) return null;
            }
            if (v2.x >= v3.x)
            {

                if (!between(v3.x, x, v2.x)) return null;
            }
            else
            {
                if (!between(v2.x, x, v3.x)) return null;

            }
            if (v2.y >= v3.y)
            {

                if (!between(v3.y, y, v2.y)) return null;
            }
            else
            {
                if (!between(v2.y, y, v3.y)) return null;
            }
            return new NVector3d(x, y);
        }
        public static double Distance(NVector3d v0,NVector3d v1)
        {
            return Math.Sqrt((v0.x - v1.x) * (v0.x - v1.x) + (v0.y - v1.y) * (v0.y - v1.y)
                + (v0.z - v1.z) * (v0.z - v1.z));
        }


        public static double DotProduct(NVector3d v1,NVector3d v2)
        {

            return v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
        }


        /// <summary>
        /// Right-handed cross product: (1,0,0)×(0,1,0) = (0,0,1).
        /// </summary>
        public static NVector3d CrossProduct(NVector3d v1, NVector3d v2)
        {

            return new NVector3d(v1.y * v2.z - v1.z * v2.y, v1.z * v2.x - v1.x * v2.z, v1.x * v2.y - v1.y * v2.x);
        }

        public static NVector3d Sub(NVector3d v0,NVector3d v1)
        {
            return new NVector3d(v0.x - v1.x, v0.y - v1.y, v0.z - v1.z);
        }

        /// <summary>
        /// The static copy goes through DeepCopy and so carries lon, lat and the pro fields; the
        /// instance Clone copies only x, y and z.
        /// </summary>
        public static NVector3d Clone(NVector3d v)
        {
            return DeepCopy(v);

        }
        public static NVector3d zAxis()
        {

            return new NVector3d(0, 0, 1);
        }

        public static NVector3d Zero()
        {

            return new NVector3d(0.0, 0.0, 0.0);
        }

        public static NVector3d Origin()
        {

            return new NVector3d(0.0, 0.0, 0.0);
        }

        /// <summary>
        /// A single shared mutable instance, so instance arithmetic on it changes it for every
        /// user. Origin and Zero return fresh vectors instead.
        /// </summary>
        public static NVector3d origin = new NVector3d(0.0, 0.0, 0.0);

        public static NVector3d Add(NVector3d v1,NVector3d v2)
        {

            return new NVector3d(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }
        public static NVector3d Plus(NVector3d v1, NVector3d v2)
        {

            return new NVector3d(v1.x + v2.x, v1.y + v2.y, v1.z + v2.z);
        }

        public static NVector3d Scale(NVector3d v,double s)
        {
            return new NVector3d(v.x * s, v.y * s, v.z * s);
        }

        public static NVector3d MidVec(NVector3d v1, NVector3d v2)
        {
            return new NVector3d((v1.x + v2.x) * 0.5, (v1.y + v2.y) * 0.5, (v1.z + v2.z) * 0.5);

        }

        /// <summary>
        /// Exact component equality with no tolerance; IsOverlap compares within a distance
        /// instead.
        /// </summary>
        public static bool CompareTwoVectors(NVector3d v0 ,NVector3d v1)
        {
            if (v0.x != v1.x || v0.y != v1.y || v0.z != v1.z) return false;

            return true;
        }

        public static double Length(NVector3d v) {

            return Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }

        /// <summary>
        /// Returns a new unit vector and leaves v unchanged; a zero vector gives NaN components.
        /// </summary>
        public static NVector3d Normalize(NVector3d v)
        {
            var length = Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);

            return new NVector3d (v.x / length, v.y / length, v.z / length);
        }

        public static NVector3d DeepCopy(NVector3d v) {
            var copy=new NVector3d(v.x, v.y, v.z);
            copy.lon = v.lon;
            copy.lat = v.lat;

            copy.proX = v.proX;
            copy.proY = v.proY;
            copy.proZ = v.proZ;
            return copy;

        }

        public static double Dot(NVector3d a, NVector3d b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public NVector3d()
        {
            x = 0;
            y = 0;
            z = 0;
        }

        public NVector3d(double x,double y) {
            this.x = x;
            this.y = y;
            this.z = 0;
        }

        public NVector3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Chosen when all three arguments are int, as in new NVector3d(1, 0, 0); it stores the
        /// same values as the double overload.
        /// </summary>
        public NVector3d(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

       
        /// <summary>
        /// Like the other instance operations, this changes the vector itself and returns a
        /// separate copy of the new values, so later changes to the returned vector do not reach
        /// this one.
        /// </summary>
        public NVector3d Set(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            return new NVector3d(this.x, this.y, this.z);
        }

        public NVector3d Scale(double v)
        {
            x *= v;
            y *= v;
            z *= v;
            return new NVector3d(x, y, z);
        }

        public NVector3d Mult(double v)
        {
            x *= v;
            y *= v;
            z *= v;
            return new NVector3d(x, y, z);
        }

        public NVector3d Div(double v)

        {
            x /= v;
            y /= v;
            z /= v;
            return new NVector3d(x, y, z);
        }

        /// <summary>
        /// Component-wise division; a 0 component in v gives infinity or NaN in that position.
        /// </summary>
        public NVector3d Div(NVector3d v)

        {
            x /= v.x;
            y /= v.y;
            z /= v.z;
            return new NVector3d(x, y, z);
        }

        public NVector3d Add(double v)
        {
            x += v;
            y += v;
            z += v;
            return new NVector3d(x, y, z);
        }

        public NVector3d Add(NVector3d v)
        {
            x += v.x;
            y += v.y;
            z += v.z;
            return new NVector3d(x, y, z);
        }

        public NVector3d Sub(NVector3d v)
        {
            x -= v.x;
            y -= v.y;
            z -= v.z;
            return new NVector3d(x, y, z);
        }

        public NVector3d Negate()
        {
            x *= -1;
            y *= -1;
            z *= -1;
            return new NVector3d(x, y, z);
        }

        /// <summary>
        /// Exact comparison, so values produced by different arithmetic paths may differ in the
        /// last bits and compare unequal.
        /// </summary>
        public bool Equals(NVector3d v)
        {
            return ((x == v.x) && (y == v.y)) && (z == v.z);
        }

        public NVector3d Clone()
        {
            return new NVector3d(x, y, z);
        }

        public double Length()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }



        //The normalize() keeps the x, y, and z properties of a vector relative to one another, but changes the overall length of the vector to 1, making it a unit vector.
        public NVector3d Unitize()
        {

            return this.Normalize();
        }

        /// <summary>
        /// Divides this vector by its length in place; a zero vector yields NaN components.
        /// </summary>
        public NVector3d Normalize()
        {
            var length = Math.Sqrt(x * x + y * y + z * z);
            x /= length;
            y /= length;
            z /= length;
            return new NVector3d(x, y, z);


        }

        /// <summary>
        /// The instance wrappers pass a copy of this to the static versions, so this vector is not
        /// changed.
        /// </summary>
        public double Distance(NVector3d v)
        {
            return NVector3d.Distance(new NVector3d(x, y, z), v);
        }

        public double Distance2(NVector3d v)
        {
            return NVector3d.Distance2(new NVector3d(x, y, z), v);
        }

        public double DotProduct(NVector3d v)
        {
            return NVector3d.DotProduct(new NVector3d(x, y, z), v);
        }

        public NVector3d CrossProduct(NVector3d v)
        {
            return NVector3d.CrossProduct(new NVector3d(x, y, z), v);
        }

        /// <summary>
        /// True when the distance is strictly below tor.
        /// </summary>
        public bool IsOverlap(NVector3d p, double tor=0.1)
        {
            if (this.Distance(p)< tor) {
                return true;
            }
            return false;
        }

        public double SquareLength()
        {
            double length = NVector3d.Length(new NVector3d(x, y, z));
            return length * length;
        }

        //  exp(-d * |P-a|**2 )
        public double FadeExp(NVector3d attr, double dVal)
        {

            // Subtracts attr from a copy rather than from this, so the caller keeps its
            // coordinates. Example: a squared distance of 4 with dVal 0.5 gives e^-2 ≈ 0.135.
            var offset = new NVector3d(x, y, z);
            offset.Sub(attr);
            return Math.Exp(-dVal * offset.SquareLength());


        }
        /// <summary>
        /// Direction angle in radians from the +x axis, in (-π, π]; z is ignored.
        /// </summary>
        public double GetAngle()
        {

            return Math.Atan2(y, x);
        }

        /// <summary>
        /// Same angle in degrees: (0,1) gives 90 and (-1,0) gives 180.
        /// </summary>
        public double GetAngleDegree()
        {

            double angle = Math.Atan2(y, x);
            return 180 * angle / Math.PI;
        }

        public string ToJSON()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{{\"x\": {0}, \"y\": {1}, \"z\": {2}}}", x, y, z);
        }



        /**
     * Returns a string representation of a vector.
     * @returns {String} a vector as a string in the format
     */
        public override String ToString()
        {
            return "x: " + x.ToString() + " , y: " + y.ToString() + ", z: " + z.ToString();
        }


        /**
     * Returns a Float32Array representation of a vector
     *
     * @returns
     */
        public double[] ToFloat32Array()
        {
            return new double[] { x, y, z };
        }


    }

}
