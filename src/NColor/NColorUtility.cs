/*
 * Converts and adjusts colours as plain numbers: HSV to and from System.Drawing.Color, RGB to and
 * from HSL on [0, 1] values, two grayscale weightings, interpolation between colours, a brightness
 * threshold and a 256-entry brightness/contrast lookup table. Ranges differ between methods. Hue
 * is in degrees for HSV but a [0, 1] fraction for HSL, and the interpolation methods take [0, 1]
 * input but return 0–255 values. All methods are static and keep no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace JALVETEC.Core.NColor
{
    public class NColor
    {
        public NColor()
        {

        }
    }

    public class NColorUtility
    {
        /// <summary>
        /// Expects hue in degrees, and saturation and value in [0, 1]. hi is the 60° sector and f
        /// the position within it, and Convert.ToInt32 rounds halves to even. For example, hue 90
        /// with s = v = 1 gives hi 1, f 0.5 and (q, v, p) = (128, 255, 0). Hue 360 wraps to sector
        /// 0, which is red.
        /// </summary>
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            int hi = Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            int v = Convert.ToInt32(value);
            int p = Convert.ToInt32(value * (1 - saturation));
            int q = Convert.ToInt32(value * (1 - f * saturation));
            int t = Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);

        }

        /// <summary>
        /// Reverses ColorFromHSV. Hue comes from Color.GetHue in degrees, saturation is 1 - min/max
        /// (0 for black, avoiding a division by zero), and value is max/255.
        /// </summary>
        public static void ColorToHSV(Color color, out double hue, out double saturation, out double value)
        {
            int max = Math.Max(color.R, Math.Max(color.G, color.B));
            int min = Math.Min(color.R, Math.Min(color.G, color.B));

            hue = color.GetHue();
            saturation = (max == 0) ? 0 : 1d - (1d * min / max);
            value = max / 255d;
        }

        /// <summary>
        /// The weights sum to 1, so the result stays on the inputs' scale; Threshold uses the same
        /// weights.
        /// </summary>
        public static double RGBtoGray(double r
            , double g
            , double b)
        {
            return 0.3 * r + 0.59 * g + 0.11 * b;
        }
        /// <summary>
        /// These weights also sum to 1 but lean more heavily on green.
        /// </summary>
        public static double LuminanceGray(double r
            , double g
            , double b)
        {
            
            return 0.2126 * r + 0.7152 * g + 0.0722 * b;
        }
        /// <summary>
        /// Expects channels in [0, 1] and returns [h, s, l], with h as a fraction of a full turn.
        /// Adding 6 when red is the largest channel keeps h non-negative. For example, (1, 0.5, 0)
        /// gives l 0.5, s 1 and h 0.5 / 6 ≈ 0.083, which is 30°.
        /// </summary>
        public static List<double> RGB2HSL(double r
            , double g
            , double b)
        {
            double max = GetMaxFromRGB(r, g, b);
            double min = GetMinFromRGB(r, g, b);
            double h = (max + min) / 2;
            double s = (max + min) / 2;
            double l = (max + min) / 2;

            if (max == min)
            {
                h = s = 0;
            }
            else
            {
                double d = max - min;
                s = l > 0.5 ? d / (2 - max - min) : d / (max + min);
                if (max == r)
                {
                    h = (g - b) / d + (g < b ? 6 : 0);
                } else if (max == g)
                {
                    h = (b - r) / d + 2;
                } else if (max == b) {
                    h = (r - g) / d + 4;
                }
                h = h / 6;
            }

            return new List<double> { h, s, l };
        }

        /// <summary>
        /// Reverses RGB2HSL: each channel samples Hue2rgb at h shifted by +1/3, 0 and -1/3, and the
        /// results are clamped to [0, 1]. For example, (0.083, 1, 0.5) gives qq 1 and pp 0, and
        /// returns (1, 0.5, 0).
        /// </summary>
        public static List<double> HSL2RGB(double h, double s, double l)
        {
            double r = 0;
            double g = 0;
            double b = 0;
            if (s == 0)
            {
                r = g = b = l;
            }
            else
            {
                double qq = 0;
                if (l < 0.5)
                {
                    qq = l * (1 + s);
                }
                else
                {
                    qq = l + s - l * s;
                }
                double pp = 2 * l - qq;
                
                r = Hue2rgb(pp, qq, h + (1.0 / 3.0));
                g = Hue2rgb(pp, qq, h);
                b = Hue2rgb(pp, qq, (h - (1.0 / 3.0)));
            }

            return new List<double> { Math.Max(0, Math.Min(r,1)), Math.Max(0, Math.Min(g, 1)), Math.Max(0, Math.Min(b, 1)) };
        }
        /// <summary>
        /// Wraps t by one turn at most once, then reads a trapezoid. The value rises from pp to qq
        /// over the first sixth, stays at qq until one half, falls back to pp by two thirds and is
        /// pp after that.
        /// </summary>
        private static double Hue2rgb(double pp, double qq, double t)
        {
            if (t < 0)
            {
                t += 1.0;
            }
            else if (t > 1)
            {
                t -= 1.0;
            }
            if (t < 1.0/6.0)
            {
                return pp + (qq - pp) * 6.0 * t;
            }
            else if (t < 0.5)
            {
                return qq;
            }
            else if (t < 2.0/3.0)
            {
                return pp + (qq - pp) * ((2.0 / 3.0) - t) * 6.0;
            }
            return pp;
        }
        private static double GetMaxFromRGB(double r
            , double g
            , double b)
        {
            if (r < g)
            {
                if (g < b)
                    return b;
                else
                    return g;
            }
            else
            {
                if (r < b)
                    return b;
                else
                    return r;
            }
        }

        private static double GetMinFromRGB(double r
            , double g
            , double b)
        {
            if (r < g)
            {
                if (r < b)
                    return r;
                else
                    return b;
            }
            else
            {
                if (g < b)
                    return g;
                else
                    return b;
            }
        }
        /// <summary>
        /// Moves factor of the way from rgbItem toward colB, both in [0, 1], and returns 0–255
        /// values without clamping or rounding. For example, (0, 0, 0) to (1, 0.5, 0) at 0.5 gives
        /// (127.5, 63.75, 0). Both lists need at least three entries.
        /// </summary>
        public static List<double> InterpolateColor(List<double> rgbItem, List<double> colB, double factor = 0.5)
        {
            List<double> returnVal = new List<double> { rgbItem[0], rgbItem[1], rgbItem[2] };
            for (int i = 0; i < 3; i++)
            {
                returnVal[i] = returnVal[i]*255 + factor * ((colB[i]*255) - (rgbItem[i]*255));
            }
            return returnVal;
        }
        
        /// <summary>
        /// Spaces the factors evenly so the first entry is rgb0 and the last is rgb1. Steps 3 gives
        /// factors 0, 0.5 and 1, steps 1 gives only rgb0, and steps of 0 or less give an empty
        /// list.
        /// </summary>
        public static List<List<double>> InterpolateColors(List<double> rgb0, List<double> rgb1, int steps)
        {
            double factorStep = steps > 1 ? 1.0 / (steps-1) : 0;
            List<List<double>> returnList = new List<List<double>>();
            for (int i = 0; i < steps; i++)
            {
                returnList.Add(InterpolateColor(rgb0, rgb1, factorStep * i));
            }
            return returnList;
        }
        /// <summary>
        /// A brightness exactly equal to threshold counts as high.
        /// </summary>
        public static double Threshold(double r, double g, double b, double threshold, double high, double low) {
            double brightness = 0.3*r + 0.59*g + 0.11*b;
            return brightness >= threshold ? high : low;
        }
        /// <summary>
        /// Maps each input level z to z·contrast + 128·(1 - contrast) + 255·brightness, then clamps
        /// to 0–255 and truncates, so contrast pivots around level 128. For example, contrast 1.5
        /// with brightness 0 gives an offset of -64, mapping 200 to 236 and 50 to 11.
        /// </summary>
        public static List<int> BrightnessContrastLUT(double brightness, double contrast) {
            List<int> LUT = new List<int>();
            double c = (-128.0 * contrast) + 128.0;
            double b = 255 * brightness;
            double offset = c+b;
            
            for (int z = 0; z < 256; z++) {
                double tmp = z*contrast + offset;
                int lookUp = (int)(tmp < 0 ? 0 : tmp > 255 ? 255 : tmp);
                LUT.Add(lookUp);
            }
            return LUT;
        }
    }
}
