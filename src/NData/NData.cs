/*
 * Counts how many values fall into each of numBin equal-width bins running from the list's
 * smallest to its largest value. Both variants sort the caller's list in place to find those ends.
 * Remap supplies the linear rescale and floor that the second variant uses.
 */
using System;
using System.Collections.Generic;

namespace JALVETEC.Core.NData
{
    public class NData
    {
        public static int[] GetBinForHistogramPrecise(List<double> d, int numBin)
        {
            d.Sort();

            double min = d[0];
            // The 0.001 pad keeps the maximum below max, so it lands in bin numBin - 1 rather than
            // numBin.
            double max = d[d.Count - 1] + 0.001;
            double dx = (max - min) / numBin;
            int[] count=new int[numBin];

            foreach(double e in d)
            {
                int binNum=(int)Math.Floor( (e - min) / dx );
                count[binNum] += 1;
            }

            return count;
        }
        public static int[] GetBinForHistogram(List<double> d, int numBin)
        {
            d.Sort();

            double min = d[0];
            double max = d[d.Count - 1];
            int[] count = new int[numBin];
            foreach (double e in d)
            {
                int binNum = Remap( e, min, max, 0, numBin - 1);
                count[binNum] += 1;
            }

            return count;
        }



        public static int Remap(double CValue, double OldMin, double OldMax, double NewMin, double NewMax)
        {
            double result = (CValue - OldMin) * (NewMax - NewMin) / (OldMax - OldMin) + NewMin;
            return (int)Math.Floor(result);
        }
    }
}
