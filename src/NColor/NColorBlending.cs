/*
 * Mixes two bitmaps pixel by pixel using one of fifteen blend modes. GetBlendingImgs maps the mode
 * to a per-channel function. Blending walks the overlapping top-left region, scales each R, G and
 * B byte to [0, 1], calls that function, scales the result back, clamps it to 0–255 and writes an
 * opaque pixel. Every channel function returns vA·(1 - blend) + blend·f(vA, vB), so v acts as a
 * mix amount: at 0 the result depends only on a, and at 1 it is the pure mode result. Input alpha
 * is never read.
 */
using System;
using System.Drawing;

namespace JALVETEC.Core.NColor
{
    public class NColorBlending
    {
        public enum BLENDING_MODE
        {
            BLENDING,
            ADDITION, SUBSTRACTION, DARKEN, MULTIPLY, COLOR_BURN, LINEAR_BURN,
            LIGHTEN, SCREEN, COLOR_DODGE, LINEAR_DODGE,
            OVERLAY, SOFTLIGHT,
            DIFFERENCE, EXCLUSION
        }
        public delegate double BlendingDelegate(double vA, double vB, double blend);
        /// <summary>
        /// Defaults to SCREEN at half strength. An integer cast to BLENDING_MODE that is not one of
        /// the listed members returns null.
        /// </summary>
        public static Bitmap GetBlendingImgs(Bitmap a, Bitmap b ,BLENDING_MODE BlendingMode = BLENDING_MODE.SCREEN, double v = 0.5)
        {
            switch (BlendingMode)
            {
                case BLENDING_MODE.BLENDING: return Blending(a, b, Blend, v);
                case BLENDING_MODE.ADDITION: return Blending(a, b, Addition, v);
                case BLENDING_MODE.SUBSTRACTION: return Blending(a, b, Subtraction, v);


                case BLENDING_MODE.DARKEN: return Blending(a, b, Darken, v);
                case BLENDING_MODE.MULTIPLY: return Blending(a, b, Multiply, v);
                case BLENDING_MODE.COLOR_BURN: return Blending(a, b, ColorBurn, v);
                case BLENDING_MODE.LINEAR_BURN: return Blending(a, b, LinearBurn, v);
                case BLENDING_MODE.LIGHTEN: return Blending(a, b, Lighten, v);
                case BLENDING_MODE.SCREEN: return Blending(a, b, Screen, v);
                case BLENDING_MODE.COLOR_DODGE: return Blending(a, b, ColorDodge, v);
                case BLENDING_MODE.LINEAR_DODGE: return Blending(a, b, LinearDodge, v);
                case BLENDING_MODE.OVERLAY: return Blending(a, b, Overlay, v);
                case BLENDING_MODE.SOFTLIGHT: return Blending(a, b, SoftLight, v);
                case BLENDING_MODE.DIFFERENCE: return Blending(a, b, Difference, v);
                case BLENDING_MODE.EXCLUSION: return Blending(a, b, Exclusion, v);
            }
            return null;
            
        }
        /// <summary>
        /// The output takes the smaller width and the smaller height, so larger inputs are cropped
        /// at the right and bottom. For example, 640×480 with 800×300 gives 640×300.
        /// </summary>
        private static Bitmap Blending(Bitmap a, Bitmap b, BlendingDelegate Blend, double v)
        {
            int height = 0;
            int width = 0;
            if(a.Width < b.Width)
            {
                width = a.Width;
            }
            else
            {
                width = b.Width;
            }
             if(a.Height < b.Height)
            {
                height = a.Height;
            }
            else
            {
                height = b.Height;
            }
            // This constructor makes a scaled copy of a at the target size. Every pixel is
            // overwritten below, so the copy only serves as a canvas of the right size.
            Bitmap returnImg = new Bitmap(a, width, height);
            for (int y = 0; y < height; y++)
            {
                for(int x = 0; x < width; x++)
                {
                    Color aColor = a.GetPixel(x, y);
                    Color bColor = b.GetPixel(x, y);

                    // A worked SCREEN example at v = 0.5: a.R = 200 and b.R = 100 become 0.784 and
                    // 0.392. Screen gives 1 - 0.216·0.608 ≈ 0.869, and the mix is (0.784 + 0.869)
                    // / 2 ≈ 0.827. Times 255 that is ≈ 210.8, which is written as 210.
                    double r = Blend(aColor.R / 255.0,bColor.R / 255.0,  v) * 255;
                    double g = Blend(aColor.G / 255.0, bColor.G / 255.0, v) * 255 ;
                    double bb = Blend(aColor.B / 255.0, bColor.B / 255.0, v) * 255 ;
                    // Clamping is needed because several modes leave [0, 1]. LinearDodge can reach
                    // 2, Subtraction goes negative when b is brighter, and ColorBurn and
                    // ColorDodge can give infinities. The int cast then truncates toward zero.
                    r = r > 255 ? 255 : r;
                    g = g > 255 ? 255 : g;
                    bb = bb > 255 ? 255 : bb;
                    r = r < 0 ? 0 : r;
                    g = g < 0 ? 0 : g;
                    bb = bb < 0 ? 0 : bb;
                    returnImg.SetPixel(x, y, Color.FromArgb(255, (int)r, (int)g, (int)bb));

                }
            }
            return returnImg;
        }
        public static double Blend(double vA, double vB, double blend)
        {
            return vA * (1 - blend) + vB * blend;
        }
        /// <summary>
        /// Adds the average of A and B, not their sum: A = 0.8 and B = 0.6 give 0.7 at blend 1.
        /// </summary>
        public static double Addition(double vA, double vB, double blend)
        {
            return vA * (1-blend) + blend*((vA + vB) * 0.5);
        }
        /// <summary>
        /// Doubles the difference: A = 0.8 and B = 0.6 give 0.4 at blend 1. When B is above A the
        /// value is negative, and Blending clamps it to 0.
        /// </summary>
        public static double Subtraction(double vA, double vB, double blend)
        {
            return vA * (1 - blend) +  blend *((vA - vB) * 2.0 );
        }
        public static double Multiply(double vA, double vB, double blend)
        {
            return vA*(1-blend) + blend * (vA * vB);
        }
        public static double Screen(double vA, double vB, double blend)
        {
            return vA * (1 - blend) + blend *(1.0 - (1.0 - vA) * (1.0 - vB));
        }
        /* @params v : blend
         * @return
        overlay = <  0.5: 2 * A * B
                    >= 0.5: 1 - 2 * (1-A) * (1-B)
        A : target color, B : blend color
        */
        public static double Overlay(double vA, double vB, double blend)
        {
            // Branches on the base value vA, whereas SoftLight branches on vB. At vA = 0.5 both
            // branches give vB.
            double v = 0;
            if (vA < 0.5)
            {
                v = 2 * vA * vB;
            }
            else
            {
                v = 1 - 2 * (1 - vA) * (1 - vB);
            }
            v = vA * (1-blend) + blend * v;
            return v;
        }
        /* @params v : blend
         * @return
        soft light  = < 0.5: 2 * A * B + A*A(1 - 2 * B)
                        >= 0.5: 2 * A * (1 - B) + Sqrt(A) (2B - 1)
        A : target color, B : blend color
        */
        public static double SoftLight(double vA, double vB, double blend)
        {
            double v = 0;
            // At vB = 0.5 both branches return vA, so a mid-grey blend colour leaves the base
            // unchanged at any mix.
            if (vB < 0.5)
            {
                v = 2 * vA * vB + vA * vA * (1 - (2 * vB));
            }
            else
            {
                v = 2 * vA * (1 - vB) + (Math.Sqrt(vA) * (2 * vB - 1));
            }
            v = vA * (1 - blend) + blend * v;
            return v;
        }
        /* @params v : blend
         * @return
        lighten  = A<B? B : A 
        A : target color, B : blend color
        */
        public static double Lighten(double vA, double vB, double blend)
        {
            // The mix target is max(A, B), so a channel where A is already the larger value stays
            // A for any blend.
            if (vA < vB)
            {
                return vA * (1 - blend) + blend * vB;
            }
            else
            {
                return vA * (1 - blend) + blend * vA;
            }
        }

        /* @params v : blend
         * @return
        darken  = A>B? B : A 
        A : target color, B : blend color
        */
        public static double Darken(double vA, double vB, double blend)
        {
            // The mix target is min(A, B), so a channel where A is already the smaller value comes
            // back unchanged.
            if (vA > vB)
            {
                return vA * (1 - blend) + blend * vB;
            }
            else
            {
                return vA * (1 - blend) + blend * vA;
            }
        }
        /* @params v : blend
         * @return
        LINEAR BURN  = A+B - 1
        A : target color, B : blend color
        */
        public static double LinearBurn(double vA, double vB, double blend)
        {
            return vA * (1 - blend) + blend * (vA + vB - (1));
        }
        /* @params v : blend
         * @return
        COLOR BURN  = 1-(1-A)/B, and 1 where A = 1
        A : target color, B : blend color
        */
        public static double ColorBurn(double vA, double vB, double blend)
        {
            // The vA == 1 check keeps a white base at 1 even when vB = 0. With vA below 1 and vB =
            // 0 the division yields negative infinity, which Blending clamps to 0 when blend is
            // above 0.
            return vA * (1 - blend) + blend * (vA == 1 ? 1 : 1-((1-vA)/vB));
        }
        /* @params v : blend
         * @return
        LINEAR DODGE  = A+B
        A : target color, B : blend color
        */
        public static double LinearDodge(double vA, double vB, double blend)
        {
            return vA * (1 - blend) + blend * (vA + vB);
        }
        /* @params v : blend
         * @return
        COLOR DODGE  = A/(1-B), and 0 where A = 0
        A : target color, B : blend color
        */
        public static double ColorDodge(double vA, double vB, double blend)
        {
            // The vA == 0 check keeps black at 0 when vB = 1, where the division would be 0/0. Any
            // other base over vB = 1 gives infinity, which Blending clamps to 255 when blend is
            // above 0.
            return vA * (1 - blend) + blend * (vA == 0 ? 0 : vA / (1 - vB));
        }
        /* @params v : blend
         * @return
        DIFFERENCE  = abs(A-B)
        A : target color, B : blend color
        */
        public static double Difference(double vA, double vB, double blend)
        {
            // Equal inputs give 0, so an image blended with itself at blend 1 turns black.
            return vA * (1 - blend) + blend * (Math.Abs(vA - vB));
        }
        /* @params v : blend
         * @return
        EXCLUSION  = 0.5 - 2(A-0.5)(B-0.5)
        A : target color, B : blend color
        */

        public static double Exclusion(double vA, double vB, double blend)
        {
            // Expands to A + B - 2AB: white on white gives 0, and a black base gives B.
            return vA * (1 - blend) + blend * (0.5 - 2.0 * (vA - 0.5) * (vB - 0.5));
        }
    }
}
