/*
 * Holds a fixed set of named 3×3 convolution kernels in one static Hashtable keyed by the KERNEL
 * enum. Each kernel is a flat list of nine weights written row by row. The table is untyped, so a
 * reader must cast an entry to List<double>. The lists are shared, mutable instances, so changing
 * one in place changes it for every later lookup.
 */
using System.Collections;
using System.Collections.Generic;

namespace JALVETEC.Core.CV
{
    public class ConvolutionalKernel
    {
        /// <summary>
        /// Each member is a key of CONVOLUTIONAL_KERNEL, and every member has an entry there.
        /// </summary>
        public enum KERNEL
        {
            NORMAL, GAUSSIAN_BLUR_1,GAUSSIAN_BLUR_2,GAUSSIAN_BLUR_3,BOX_BLUR,TRIANGLE_BLUR,
            EMBOSS,UNSHARPEN,SHARPENESS,SHARPEN,
            EDGE_DETECTION_1,EDGE_DETECTION_2,EDGE_DETECTION_3,EDGE_DETECTION_4,EDGE_DETECTION_5,EDGE_DETECTION_6,
            SOBEL_HORIZONTAL,SOBEL_VERTICAL,
            PREVIT_HORIZONTAL,PREVIT_VERTICAL
        }
        public ConvolutionalKernel()
        {
            
        }

        /// <summary>
        /// The weights are not all normalized, so a kernel's sum sets how it scales a flat area.
        /// NORMAL, TRIANGLE_BLUR, GAUSSIAN_BLUR_1, EMBOSS, UNSHARPEN and SHARPENESS sum to 1 and
        /// BOX_BLUR to 0.999, so they keep brightness. GAUSSIAN_BLUR_2 sums to 16, GAUSSIAN_BLUR_3
        /// to 5 and SHARPEN to 8, so flat areas are multiplied by those factors unless the result
        /// is divided by them. The SOBEL and PREVIT kernels and EDGE_DETECTION_1 to 5 sum to 0, so
        /// flat areas go to 0.
        /// </summary>
        public static Hashtable CONVOLUTIONAL_KERNEL = new Hashtable
        {
            {KERNEL.NORMAL, new List<double>
            {
                0, 0, 0,
                0, 1, 0,
                0, 0, 0
            } },
            {KERNEL.GAUSSIAN_BLUR_1, new List<double>
            {
                0.045, 0.122, 0.045,
                0.122, 0.332, 0.122,
                0.045, 0.122, 0.045
            } },
            {KERNEL.GAUSSIAN_BLUR_2, new List<double>
            {
                1, 2, 1,
                2, 4, 2,
                1, 2, 1
            } },
            {KERNEL.GAUSSIAN_BLUR_3, new List<double>
            {
                0, 1, 0,
                1, 1, 1,
                0, 1, 0
            }},
            {KERNEL.BOX_BLUR, new List<double>
            {
                0.111, 0.111, 0.111,
                0.111, 0.111, 0.111,
                0.111, 0.111, 0.111
            } },
            {KERNEL.TRIANGLE_BLUR, new List<double>
            {
                0.0625, 0.125, 0.0625,
                0.125, 0.25, 0.125,
                0.0625, 0.125, 0.0625
            }},
            {KERNEL.EMBOSS, new List<double>
            {
                -2, -1, 0,
                -1, 1, 1,
                0, 1, 2
            }},
            {KERNEL.UNSHARPEN, new List<double>
            {
                -1, -1, -1,
                -1, 9, -1,
                -1, -1, -1
            } },
             {KERNEL.SHARPENESS, new List<double>
             {
                 0, -1, 0,
                 -1, 5, -1,
                 0, -1, 0
             } },
            {KERNEL.SHARPEN, new List<double>
            {
                -1, -1, -1,
                -1, 16, -1,
                -1, -1, -1
            } },
            {KERNEL.EDGE_DETECTION_1, new List<double>
            {
                -0.125, -0.125, -0.125,
                -0.125, 1, -0.125,
                -0.125, -0.125, -0.125
            } },
            {KERNEL.EDGE_DETECTION_2, new List<double>
            {
                -1, -1, -1,
                -1, 8, -1,
                -1, -1, -1
            } },
             {KERNEL.EDGE_DETECTION_3, new List<double>
             {
                 -5, 0, 0,
                 0, 0, 0,
                 0, 0, 5
             } },
            {KERNEL.EDGE_DETECTION_4, new List<double>
            {
                -1, -1, -1,
                0, 0, 0,
                1, 1, 1
            } },
            {KERNEL.EDGE_DETECTION_5, new List<double>
            {
                -1, -1, -1,
                2, 2, 2,
                -1, -1, -1
            } },
             {KERNEL.EDGE_DETECTION_6, new List<double>
             {
                 -5, -5, -5,
                 -5, 39, -5,
                 -5, -5, -5
             } },
            {KERNEL.SOBEL_HORIZONTAL, new List<double>
            {
                1, 2, 1,
                0, 0, 0,
                -1, -2, -1
            } },
            {KERNEL.SOBEL_VERTICAL, new List<double>
            {
                1, 0, -1,
                2, 0, -2,
                1, 0, -1
            } },
            {KERNEL.PREVIT_HORIZONTAL, new List<double>
            {
                1, 1, 1,
                0, 0, 0,
                -1, -1, -1
            } },
            {KERNEL.PREVIT_VERTICAL, new List<double>
            {
                1, 0, -1,
                1, 0, -1,
                1, 0, -1
            } },
        };

    }
}
