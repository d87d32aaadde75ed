/*
 * Static numeric helpers for geometry, animation and images: angle and unit conversion, remapping
 * values between ranges, min/max domains, interpolation and resampling, distances, eight-way
 * direction steps, shuffles and per-channel blend formulas. ReMapNomalize gets its range from
 * GetDomain, and GetInterpolatedArray samples through LinearInterpolate. GetNextUVfromTwoPoints
 * takes its angle from NVector3d. Shuffle draws from the shared static rnd, while ShuffleArray and
 * ShuffleList create a new Random on each call. GetUVfromNumberByRoot, the Ceiling-rounding Remap
 * overload and the funcs table are instance members; everything else is static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALVETEC.Core.NGeometry;


namespace JALVETEC.Core.NUtility.NMath
{
    public class NMath
    {

        /* Radians to Degrees and Degrees to Radians */
        public static double Radians(double degrees)
        {
            // Example: Radians(180) returns about 3.14159, and Degrees below applies the inverse
            // scale, so Degrees(Radians(x)) returns x up to rounding.
            return degrees * 0.017453292519943295;
        }

        public static double Degrees(double radians)
        {
            return radians * 57.29577951308232;
        }

        /* Shuffle list */

        public static List<T> Shuffle<T>(List<T> list)
        {
            // Fisher–Yates in place: i walks down from the last index and is swapped with a random
            // index in 0..i inclusive (Next(i + 1)). The same list instance is mutated and
            // returned, and empty or single-item lists come back untouched.
            int i = list.Count;
            while (i > 1)
            {
                i--;
                int pos = rnd.Next(i + 1);
                T value = list[pos];
                list[pos] = list[i];
                list[i] = value;
            }
            return list;
        }
        //시계열로 이루어져있을때 거리별로 순서와 갯수를 반환
        public static List<int> GetIndexAscending<T>(List<T> data)
        {
            // Pairs each value with its original index, sorts by value with the default comparer
            // and keeps only the indices, so [30, 10, 20] gives [1, 2, 0]. OrderBy is stable, so
            // equal values keep their original order. Element types the default comparer cannot
            // compare throw when the sort runs.
            List<KeyValuePair<T, int>> sortData = data.Select((x, i) => new KeyValuePair<T, int>(x, i)).OrderBy(x => x.Key).ToList();
            // Index of data after sorted ascending order
            return sortData.Select(x => x.Value).ToList();
        }

        /// <summary>
        /// List of double to double number (between 0 ~ 1)
        /// </summary>
        /// <param name="CValue"></param>
        /// <returns></returns>
        /// 
        public static List<double> ReMapNomalize(List<double> CValue)
        {
            List<double> newList = new List<double>();
            // domain[0] is the minimum and domain[1] the maximum, so [2, 4, 6] maps to [0, 0.5,
            // 1]. When every value is equal the denominator is zero and each result is NaN. An
            // empty input returns an empty list.
            List<double> domain = GetDomain(CValue);
            foreach (double cv in CValue) {
                newList.Add((cv - domain[0]) / (domain[1] - domain[0]));
            }
            return newList;
        }
        public static List<float> ReMapNomalize(List<float> CValue)
        {
            List<float> newList = new List<float>();
            // Same arithmetic in float, with the same NaN results when all values match.
            List<float> domain = GetDomain(CValue);
            foreach (float cv in CValue) {
                newList.Add((cv - domain[0]) / (domain[1] - domain[0]));
            }
            return newList;
        }
        /// <summary>
        /// List of data mapping
        /// </summary>
        /// <param name="CValue"></param>
        /// <param name="OldMin"></param>
        /// <param name="OldMax"></param>
        /// <param name="NewMin"></param>
        /// <param name="NewMax"></param>
        /// <returns></returns>
        public static List<double> Remap(List<double> CValue, double OldMin, double OldMax, double NewMin, double NewMax)
        {
            List<double> result = new List<double>();
            foreach (double cv in CValue)
            {
                // Each element goes through the scalar double Remap, so values outside
                // OldMin..OldMax land outside NewMin..NewMax rather than being clamped.
                result.Add(Remap(cv, OldMin, OldMax, NewMin, NewMax));
            }
            return result;
        }

        public static double Remap(double CValue, double OldMin, double OldMax, double NewMin, double NewMax)
        {
            // Linear map: Remap(5, 0, 10, 100, 200) = 5 * 100 / 10 + 100 = 150. With OldMin equal
            // to OldMax the division is by zero.
            return ((CValue - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin);
        }

        public static float Remap(float CValue, float OldMin, float OldMax, float NewMin, float NewMax)
        {
            return ((CValue - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin);
        }

        public static List<double> GetDomain(List<double> doubleList)
        {
            List<double> result = new List<double>();
            // min starts at the largest double and max at the most negative one, so an empty list
            // returns [Double.MaxValue, Double.MinValue]. Otherwise the result is [min, max].
            double min = Double.MaxValue;
            double max = Double.MinValue;
            foreach (double ff in doubleList)
            {
                if (min > ff)
                {
                    min = ff;
                }
                if (max < ff)
                {
                    max = ff;
                }
            }
            result.Add(min);
            result.Add(max);

            return result;
        }
        public static List<float> GetDomain(List<float> doubleList)
        {
            List<float> result = new List<float>();
            // An empty float list likewise returns [float.MaxValue, float.MinValue].
            float min = float.MaxValue;
            float max = float.MinValue;
            foreach (float ff in doubleList)
            {
                if (min > ff)
                {
                    min = ff;
                }
                if (max < ff)
                {
                    max = ff;
                }
            }
            result.Add(min);
            result.Add(max);

            return result;
        }
        /// <summary>
        /// Get distance from two points
        /// </summary>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <param name="z0"></param>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="z1"></param>
        /// <returns></returns>
        public static double GetDistance(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            // Euclidean distance, for example (0,0,0) to (1,2,2) gives sqrt(9) = 3. GetDistance2
            // below returns the same sum without the square root, 9 here, which is enough for
            // comparing distances.
            return Math.Abs(Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0) + (z1 - z0) * (z1 - z0)));
        }

        /// <summary>
        /// Practical functions
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="t"></param>
        /// <returns></returns>


        public static double Lerp(double a, double b, double t)
        {
            // t is not clamped: 0 gives a, 1 gives b up to rounding, and values outside 0..1
            // extrapolate. Lerp(10, 20, 0.25) = 12.5.
            return a + t * (b - a);
        }

        public static double lerpPrecise(float a, float b, float t) {
            // Weighted form that returns exactly b at t = 1. The arguments are floats, so the
            // arithmetic runs in float precision and is only widened to double on return.
            return (1 - t) * a + t * b;
        }

        /// <summary>
        /// Get distance * distance from two points
        /// </summary>
        /// <param name="x0"></param>
        /// <param name="y0"></param>
        /// <param name="z0"></param>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="z1"></param>
        /// <returns></returns>
        public static double GetDistance2(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            return (x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0) + (z1 - z0) * (z1 - z0);
        }


        /// <summary>
        /// Newton to kilogram-force and back
        /// 1 Kgf = 9.80665 N
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static double GetKilogramFromNewton(double w)
        {
            // Reciprocal of the 9.80665 factor used below, so the two conversions undo each other
            // up to rounding.
            return w * 0.10197162129779283;
        }
        public static double GetNewtonFromKilogram(double w)
        {
            return w * 9.80665;
        }


        public static List<int> Remap(List<int> CValue, int OldMin, int OldMax, int NewMin, int NewMax)
        {
            List<int> result = new List<int>();
            foreach (int cv in CValue)
            {
                // Integer arithmetic: the product is formed before the division, and the quotient
                // truncates toward zero. So Remap([5], 0, 10, 0, 3) gives [1] (15 / 10). A product
                // beyond int range wraps in an unchecked context.
                result.Add((cv - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin);
               
            }
            return result;
        }
        public static int Remap(int CValue, int OldMin, int OldMax, int NewMin, int NewMax)
        {
            // Same integer formula for one value; OldMin equal to OldMax throws
            // DivideByZeroException.
            return ((CValue - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin);
        }

        private int Remap(int newMin, int newMax, double oldMin, double oldMax, double v)
        {
            // Takes the new range first and the value last, and rounds the mapped value up.
            // Mapping 0.5 from 0..1 onto 0..3 gives 1.5, returned as 2.
            return (int)Math.Ceiling((v - oldMin) * (newMax - newMin) / (oldMax - oldMin) + newMin);

        }

        /// <summary>
        /// 위치(Lat,Lon)로 거리를 구하는 함수
        /// </summary>
        /// <param name="lat1"></param>
        /// <param name="lon1"></param>
        /// <param name="lat2"></param>
        /// <param name="lon2"></param>
        /// <returns></returns>
        public static double RemapMeterFromGPSPos(double lat1, double lon1, double lat2, double lon2)
        {
            // Haversine formula: a is the squared half-chord between the points and c the central
            // angle in radians. d is the arc length in kilometres on a sphere of radius R,
            // returned in metres. Inputs are degrees, converted inline.
            double R = 6378.137; // Radius of earth in KM
            double dLat = lat2 * Math.PI / 180 - lat1 * Math.PI / 180;
            double dLon = lon2 * Math.PI / 180 - lon1 * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                Math.Cos(lat1 * Math.PI / 180) * Math.Cos(lat2 * Math.PI / 180) *
                Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            double d = R * c;
            return d * 1000; // meters
        }
        /// <summary>
        /// 미터를 마일로 변환하는 함수
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public static double ReMapMileFromMeter(double meter)
        {
            return meter * 0.000621371;
        }
        /// <summary>
        /// 마일을 미터로 변환하는 함수
        /// </summary>
        /// <param name="meter"></param>
        /// <returns></returns>
        public static double ReMapMeterFromMile(double meter)
        {
            return meter * 1609.34;
        }

        /// <summary>
        /// 값을 받아 최소 ~ 최대 값 사이로 제한하여 반환하는 함수 
        /// </summary>
        /// <param name="v"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <returns></returns>
        public static double Clamp(double v, double min, double max) {
            // Min is applied before Max, so if min exceeds max the result is always min.
            return Math.Max(min, Math.Min(max, v));
        }

        /// <summary>
        /// 보간을 시작하는값, 끝나는 값, 보간을 할 값 
        /// </summary>
        /// <param name="edge1"></param>
        /// <param name="edge2"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double SmoothStep(double edge1, double edge2, double val) {
            //Scale, bias and saturate x to 0..1 range 
            double x = Math.Max(0.0, Math.Min(1.0, (val - edge1) / (edge2 - edge1)));
            //Evaluate polynomial 
            return x * x * (3 - 2 * x);
        }

       

        /// <summary>
        /// int 배열에서 최대, 최소를 <List>double로 반환 
        /// </summary>
        /// <param name="doubleList"></param>
        /// <returns></returns>
        public static List<double> GetDomain(int[] doubleList)
        {
            // The int inputs are compared and returned as doubles; an empty array gives
            // [Double.MaxValue, Double.MinValue].
            List<double> result = new List<double>();
            double min = Double.MaxValue;
            double max = Double.MinValue;
            foreach (int ff in doubleList)
            {
                if (min > ff)
                {
                    min = ff;
                }
                if (max < ff)
                {
                    max = ff;
                }
            }
            result.Add(min);
            result.Add(max);

            return result;
        }
        /// <summary>
        /// int List에서 최대, 최소를 <List>int로 반환 
        /// </summary>
        /// <param name="intList"></param>
        /// <returns></returns>
        public static List<int> GetDomain(List<int> intList)
        {
            List<int> result = new List<int>();
            // An empty list gives [int.MaxValue, int.MinValue].
            int min = int.MaxValue;
            int max = int.MinValue;
            foreach (int ff in intList)
            {
                if (min > ff)
                {
                    min = ff;
                }
                if (max < ff)
                {
                    max = ff;
                }
            }
            result.Add(min);
            result.Add(max);

            return result;
        }

        /*
         Interpolation between two values
         */

        public static double LinearInterpolate(double before, double after, double atPoint)
        {
            // Same formula as Lerp: atPoint 0 gives before and 1 gives after.
            return before + (after - before) * atPoint;
        }

        //fitCount = 끊는갯수
        //일정한 멀이의 List를 원하는 개수로 보간해서 보여주기
        public static List<double> GetInterpolatedArray(List<double> data, int fitCount)
        {
            List<double> newData = new List<double>();
            // Resamples data to fitCount evenly spaced points, keeping the first and last values;
            // data must be non-empty because data[0] is read. springFactor is the step in source
            // indices. For 5 values and fitCount 3 it is 4 / 2 = 2, so the result is [data[0],
            // data[2], data[4]]. For fitCount 4 the step is 4/3, so the second sample lies a third
            // of the way from data[1] to data[2].
            double springFactor = (double)(data.Count - 1) / (fitCount - 1);
            newData.Add(data[0]); // for new allocation
            for (int i = 1; i < fitCount - 1; i++)
            {
                double tmp = i * springFactor;
                int before = (int)Math.Floor(tmp);
                // When tmp is a whole number, before and after are equal and atPoint is 0, so the
                // sample is the source value itself.
                int after = (int)Math.Ceiling(tmp);
                    double atPoint = tmp - before;
                newData.Add(LinearInterpolate(data[before], data[after], atPoint));
            }
            newData.Add(data[data.Count - 1]); // for new allocation
            return newData;
        }
        /*
         Remap methods
         */
        public static double RemapLongToSurface(double CValue, double min, double max)
        {
            // Maps longitude -180..180 linearly onto min..max; 0° on 0..100 gives 50.
            return ((CValue - (-180)) * (max - min) / (360) + min);
        }

        public static double RemapLatToSurface(double CValue, double min, double max)
        {
            // Maps latitude -90..90 the same way; 45° on 0..100 gives 75.
            return ((CValue - (-90)) * (max - min) / (180) + min);
        }

        public static double RemapLongToSurfaceNormal(double CValue)
        {
            // The Normal variants return 0..1 for the same ranges, and values outside are not
            // clamped.
            return ((CValue - (-180)) * (1) / (360) );
        }

        public static double RemapLatToSurfaceNormal(double CValue)
        {
            return ((CValue - (-90)) * (1) / (180));
        }


        public static double RemapLong(double CValue)
        {
            // Gives an angle in radians running from 0 at -180° to -2π at 180°. The sign is
            // flipped, so 0° gives -π.
            return ((CValue + 180) * (Math.PI) * 2 / (360)) * -1;
        }

        public static double RemapLat(double CValue)
        {
            // Maps latitude -90..90 to 0..π, with the equator at π/2.
            return ((CValue + 90) * (Math.PI) / (180));
        }

        /// <summary>
        /// get centriod radius using area(enclosed space)
        /// </summary>
        /// <param name="area">area</param>
        /// <returns></returns>
        public static double GetRadiusByArea(double area)
        {
            // Inverts A = πr²: an area of π gives radius 1.
            return Math.Sqrt(area / Math.PI);
        }


        /// <summary>
        /// get centriod radius using circumference
        /// </summary>
        /// <param name="circumference">circumference</param>
        /// <returns></returns>
        public static double GetRadiusByCircumference(double circumference)
        {
            // Inverts C = 2πr: a circumference of 2π gives radius 1.
            return (circumference / Math.PI) * 0.5;
        }


        /// <summary>
        ///  restrain value in range of min and max 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="minTarget"></param>
        /// <param name="maxTarget"></param>
        /// <returns></returns>
        public static double GetMinMaxValue(double value, double minTarget, double maxTarget)
        {
            // A value equal to either bound returns that bound, and the min test runs first, so it
            // wins when both bounds apply.
            if (value <= minTarget)
            {
                value = minTarget;
            }
            else if (maxTarget <= value)
            {
                value = maxTarget;
            }
            return value;
        }

        /// <summary>
        /// for 2d image get u, v 
        /// </summary>
        /// <param name="orginPt"></param>
        /// <param name="targetPt"></param>
        /// <returns></returns>
        public static List<int> GetNextUVfromTwoPoints(NVector3d orginPt, NVector3d targetPt)
        {
            List<int> uv = new List<int>();
            // Turns the direction from orginPt to targetPt into an eight-way grid step. The angle
            // is passed through Degrees, and each 45° sector around a compass direction maps to a
            // (u, v) pair, e.g. 0° gives (1, 0), 90° gives (0, 1) and -45° gives (1, -1).
            double targetDegree = NVector3d.GetDegreeBetweenPoints(orginPt, targetPt);
            double degree = Degrees(targetDegree);
            int u = 0;
            int v = 0;
            // Shared edges such as 22.5 or -157.5 go to the earlier branch in this chain. Angles
            // outside -180..180 and NaN match no branch and return (0, 0).
            if (-22.5 <= degree && degree <= 22.5)
            {
                u = 1;
                v = 0;
            }
            else if (22.5 <= degree && degree <= 67.5)
            {
                u = 1;
                v = 1;
            }
            else if (67.5 <= degree && degree <= 112.5)
            {
                u = 0;
                v = 1;
            }
            else if (112.5 <= degree && degree <= 157.5)
            {
                u = -1;
                v = 1;
            }
            else if ((157.5 <= degree && degree <= 180) || (-157.5 >= degree && -180 <= degree))
            {
                u = -1;
                v = 0;
            }
            else if (-22.5 >= degree && -67.5 <= degree)
            {
                u = 1;
                v = -1;
            }
            else if (-67.5 >= degree && -112.5 <= degree)
            {
                u = 0;
                v = -1;
            }
            else if (-112.5 >= degree && -157.5 <= degree)
            {
                u = -1;
                v = -1;
            }
            uv.Add(u);
            uv.Add(v);
            return uv;
        }
        /// <summary>
        /// for 2d image get u, v 
        /// </summary>
        /// <param name="degree"></param>
        /// <returns></returns>
        public static List<int> GetNextUVfromDegrre(double degree)
        {
            // Same sector table, with the angle given in degrees: 100 gives (0, 1), while 200
            // matches nothing and gives (0, 0).
            List<int> uv = new List<int>();
            double d = degree;
            int u = 0;
            int v = 0;
            if (-22.5 <= d && d <= 22.5)
            {
                u = 1;
                v = 0;
            }
            else if (22.5 <= d && d <= 67.5)
            {
                u = 1;
                v = 1;
            }
            else if (67.5 <= d && d <= 112.5)
            {
                u = 0;
                v = 1;
            }
            else if (112.5 <= d && d <= 157.5)
            {
                u = -1;
                v = 1;
            }
            else if ((157.5 <= d && d <= 180) || (-157.5 >= d && -180 <= d))
            {
                u = -1;
                v = 0;
            }
            else if (-22.5 >= d && -67.5 <= d)
            {
                u = 1;
                v = -1;
            }
            else if (-67.5 >= d && -112.5 <= d)
            {
                u = 0;
                v = -1;
            }
            else if (-112.5 >= d && -157.5 <= d)
            {
                u = -1;
                v = -1;
            }
            uv.Add(u);
            uv.Add(v);
            return uv;
        }
        public static T[] ShuffleArray<T>(T[] arr)
        {
            // The swap target comes from Next(0, i), which returns 0..i-1, so slot i is always
            // exchanged with an earlier slot. The input array is reordered in place and then
            // copied into the returned array.
            Random rnd = new Random();
            T[] shuffeledArr = new T[arr.Length];

            for (int i = arr.Length - 1; i > 0; i--)
            {
                int rndNum = rnd.Next(0, i);
                T temp = arr[i];
                arr[i] = arr[rndNum];
                arr[rndNum] = temp;
            }

            for (int i = 0; i < arr.Length; i++)
            {
                shuffeledArr[i] = arr[i];
            }

            return shuffeledArr;
        }

        public static List<T> ShuffleList<T>(List<T> arr)
        {
            // Same scheme for lists: the input list is reordered in place, and its elements are
            // copied into a new list of the same count.
            Random rnd = new Random();
            List<T> shuffeledArr = new List<T>(arr.Count);

            for (int i = arr.Count - 1; i > 0; i--)
            {
                int rndNum = rnd.Next(0, i);
                T temp = arr[i];
                arr[i] = arr[rndNum];
                arr[rndNum] = temp;
            }

            for (int i = 0; i < arr.Count; i++)
            {
                shuffeledArr.Add(arr[i]);
            }

            return shuffeledArr;
        }


        /// <summary>
        /// should call static random  
        /// </summary>
        public static Random rnd = new Random();
        /// <summary>
        /// Smallest grid side whose square holds num items: 10 gives 4 (√10 ≈ 3.16 rounded up), and
        /// 16 gives 4.
        /// </summary>
        public int GetUVfromNumberByRoot(int num)
        {
            return (int)Math.Ceiling(Math.Sqrt(num));
        }

       



        /// <summary>
        /// Signature shared by the blend formulas below: vA is the base value, vB the layer value
        /// and the third argument the mix weight, which lets each one be stored in funcs.
        /// </summary>
        public delegate double blendFunc(double a, double b, double c);

        //Blend Functions
        public static double Blend(double vA, double vB, double blend)
        {
            // Every formula mixes vA with its combined result by blend, so blend 0 returns vA. For
            // plain Blend, vA 0.2, vB 0.6 and blend 0.5 give 0.4.
            return vA * (1 - blend) + vB * blend;
        }
        public static double Addition(double vA, double vB, double blend)
        {
            // new original = tranparentImage + image
            return vA * (1 - blend) + blend * (vA + vB) * .5;
        }
        /// <summary>
        /// With vA 0.5, vB 0.25 and blend 1 the result is (0.5 - 0.25) * 2 = 0.5. Results are not
        /// clamped to 0..1.
        /// </summary>
        public static double Subtraction(double vA, double vB, double blend)
        {
            return vA * (1 - blend) + blend * (vA - vB) * 2;
        }
        public static double Multiply(double vA, double vB, double blend)
        {
            // With vA 0.5, vB 0.5 and blend 1 the result is 0.25.
            return vA * (1 - blend) + blend * (vA * vB);
        }
        public static double Screen(double vA, double vB, double blend)
        {

            // Inverts, multiplies and inverts again: vA 0.5, vB 0.5 and blend 1 give 1 - 0.25 =
            // 0.75.
            return vA * (1 - blend) + blend * (1 - ((1 - vA) * (1 - vB)));

        }
        public static double Overlay(double vA, double vB, double blend)

        {
            double result = 0.0;
            // The branch depends on the base value vA: multiply-like below 0.5, screen-like from
            // 0.5 up. vA 0.25, vB 0.5 and blend 1 give 0.25.
            if (vA < 0.5)
                result = 2 * vA * vB;
            else
                result = 1 - 2 * (1 - vA) * (1 - vB);
            result = vA * (1 - blend) + blend * result;
            return result;
        }
        public static double SoftLight(double vA, double vB, double blend)
        {
            double result = 0.0;
            // The branch depends on the layer value vB. The upper branch takes Math.Sqrt(vA),
            // which is NaN for a negative vA.
            if (vB < 0.5)
                result = 2 * vA * vB + vA * vA * (1 - 2 * vB);
            else
                result = 2 * vA * (1 - vB) + Math.Sqrt(vA) * (2 * vB - 1);
            result = vA * (1 - blend) + blend * result;
            return result;
        }
        /// <summary>
        /// Instance field whose index selects a formula: 0 Blend, 1 Addition, 2 Subtraction, 3
        /// Multiply, 4 Screen, 5 Overlay, 6 SoftLight. Reordering it changes which formula each
        /// index picks.
        /// </summary>
        public blendFunc[] funcs = { Blend, Addition, Subtraction, Multiply, Screen, Overlay, SoftLight };





    }
}
