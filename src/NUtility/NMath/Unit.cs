using System;
using System.Linq;

namespace JALVETEC.Core.NUtility.NMath
{
    public class Unit
    {
        /// <summary>
        /// A set of help methods; unit conversion, etc.
        /// </summary>
        /// 
        public static double InchToMM(double d)
        {
            return d * 25.4;
        }

        public static double MMToInch(double d)
        {
            return d * 0.0393701;
        }

        public static double InchToMeter(double d)
        {
            return d* 0.0254;
        }

        public static double MeterToInch(double d)
        {
            return d * 39.3701;
        }

        /// <summary>
        /// square feet to pyung
        /// </summary>
        /// <param name="sqft"></param>
        /// <returns></returns>
        public static double SquareFeetToPyung(double sqft)
        {
            return sqft* 0.0281032;
        }

        /// <summary>
        /// pyung to square feet
        /// </summary>
        /// <param name="pyung"></param>
        /// <returns></returns>
        public static double PyungToSquareFeet(double pyung)
        {
            return pyung* 35.5832;
        }

        /// <summary>
        /// get square meter from Square feet
        /// </summary>
        /// <param name="sqft"></param>
        /// <returns></returns>
        public static double SquareFeetToSquareMeter(double sqft)
        {
            return sqft* 0.092903;
        }

        /// <summary>
        ///  get square feet from square meter
        /// </summary>
        /// <param name="sqMeter"></param>
        /// <returns></returns>
        public static double SquareMeterToSquareFeet(double sqMeter)
        {
            return sqMeter* 10.7639;
        }

        

        public static double MeterToMile(double meter)
        {
            return meter * 0.000621371;
        }

        public static double MileToMeter(double mile)
        {
            return mile * 1609.34;
        }

        

        /// <summary>
        /// Newton to kilogram-force and back
        /// 1 Kgf = 9.80665 N
        /// </summary>
        /// <param name="w"></param>
        /// <returns></returns>
        public static double GetKilogramFromNewton(double w)
        {
            return w * 0.10197162129779283;
        }
        public static double GetNewtonFromKilogram(double w)
        {
            return w * 9.80665;
        }
    }
}
