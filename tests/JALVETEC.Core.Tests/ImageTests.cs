/*
 * Checks the convolution kernel table, image blending and colour conversions. The blend test
 * builds solid bitmaps, blends them in every mode and recomputes one pixel from that mode's
 * channel function. This ties the image path to the per-channel functions, which are then pinned
 * separately with worked numbers. The conversion tests cover HSV, HSL, gray, threshold,
 * interpolation and a brightness/contrast lookup table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JALVETEC.Core.CV;
using JALVETEC.Core.NColor;
using Xunit;
using MODE = JALVETEC.Core.NColor.NColorBlending.BLENDING_MODE;

namespace JALVETEC.Core.Tests
{
    public class ImageTests
    {
        [Fact]
        public void EveryKernelIsAThreeByThreeList()
        {
            foreach (ConvolutionalKernel.KERNEL k in Enum.GetValues<ConvolutionalKernel.KERNEL>())
            {
                // Table entries are stored as object and cast back to List<double>, and every
                // kernel has 9 entries.
                Assert.Equal(9, ((List<double>)ConvolutionalKernel.CONVOLUTIONAL_KERNEL[k]).Count);
            }
            var sobel = (List<double>)ConvolutionalKernel.CONVOLUTIONAL_KERNEL[ConvolutionalKernel.KERNEL.SOBEL_HORIZONTAL];
            // Row by row, the top row is 1 2 1 and the bottom row is −1 −2 −1.
            Assert.Equal(new List<double> { 1, 2, 1, 0, 0, 0, -1, -2, -1 }, sobel);
        }

        /// <summary>
        /// Builds a solid-colour bitmap one pixel at a time.
        /// </summary>
        static Bitmap Image(int w, int h, Color c)
        {
            var b = new Bitmap(w, h);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    b.SetPixel(x, y, c);
            return b;
        }

        [Fact]
        public void EachModeBlendsEveryPixelWithItsChannelFunction()
        {
            var modes = new Dictionary<MODE, NColorBlending.BlendingDelegate>
            {
                { MODE.BLENDING, NColorBlending.Blend }, { MODE.ADDITION, NColorBlending.Addition },
                { MODE.SUBSTRACTION, NColorBlending.Subtraction }, { MODE.DARKEN, NColorBlending.Darken },
                { MODE.MULTIPLY, NColorBlending.Multiply }, { MODE.COLOR_BURN, NColorBlending.ColorBurn },
                { MODE.LINEAR_BURN, NColorBlending.LinearBurn }, { MODE.LIGHTEN, NColorBlending.Lighten },
                { MODE.SCREEN, NColorBlending.Screen }, { MODE.COLOR_DODGE, NColorBlending.ColorDodge },
                { MODE.LINEAR_DODGE, NColorBlending.LinearDodge }, { MODE.OVERLAY, NColorBlending.Overlay },
                { MODE.SOFTLIGHT, NColorBlending.SoftLight }, { MODE.DIFFERENCE, NColorBlending.Difference },
                { MODE.EXCLUSION, NColorBlending.Exclusion },
            };
            // Requires one entry per enum value, so adding a mode without a matching function
            // fails here.
            Assert.Equal(Enum.GetValues<MODE>().Length, modes.Count);
            Color ca = Color.FromArgb(255, 200, 100, 30), cb = Color.FromArgb(255, 60, 150, 240);
            using var a = Image(3, 2, ca);
            using var b = Image(2, 4, cb);

            foreach (var (mode, f) in modes)
            {
                using Bitmap c = NColorBlending.GetBlendingImgs(a, b, mode, 0.7);
                // The 3 × 2 and 2 × 4 inputs give a 2 × 2 result: the smaller width and the
                // smaller height.
                Assert.Equal(new Size(2, 2), c.Size);
                // Recomputes a channel: scale to 0..1, apply the function, scale to 255, clamp,
                // then truncate with the int cast. For example, Screen(0.5, 0.5) = 0.75 would give
                // 191.
                int Expect(byte va, byte vb) => (int)Math.Clamp(f(va / 255.0, vb / 255.0, 0.7) * 255, 0, 255);
                Color got = c.GetPixel(1, 1);
                Assert.Equal((Expect(ca.R, cb.R), Expect(ca.G, cb.G), Expect(ca.B, cb.B)), ((int)got.R, (int)got.G, (int)got.B));
            }
            using Bitmap screen = NColorBlending.GetBlendingImgs(a, b);
            // Without a mode or opacity, the blend matches SCREEN at 0.5.
            Assert.Equal(NColorBlending.GetBlendingImgs(a, b, MODE.SCREEN, 0.5).GetPixel(0, 0), screen.GetPixel(0, 0));
        }

        [Fact]
        public void ChannelFunctionsTakeTheirBranches()
        {
            // Screen gives 1 − (1 − 0.5)(1 − 0.5) = 0.75.
            Assert.Equal(0.75, NColorBlending.Screen(0.5, 0.5, 1), 9);
            // Overlay below 0.5 gives 2·0.4·0.4 = 0.32; above it, 1 − 2·0.4·0.4 = 0.68.
            Assert.Equal(0.32, NColorBlending.Overlay(0.4, 0.4, 1), 9);
            Assert.Equal(0.68, NColorBlending.Overlay(0.6, 0.6, 1), 9);
            // SoftLight values fit 2ab + a²(1 − 2b) when b is below 0.5 (0.125 + 0.03125) and 2a(1
            // − b) + √a(2b − 1) when it is above (0.125 + 0.25).
            Assert.Equal(0.15625, NColorBlending.SoftLight(0.25, 0.25, 1), 9);
            Assert.Equal(0.375, NColorBlending.SoftLight(0.25, 0.75, 1), 9);
            // Lighten and Darken pick the max and the min regardless of argument order.
            Assert.Equal(0.8, NColorBlending.Lighten(0.2, 0.8, 1), 9);
            Assert.Equal(0.8, NColorBlending.Lighten(0.8, 0.2, 1), 9);
            Assert.Equal(0.2, NColorBlending.Darken(0.2, 0.8, 1), 9);
            Assert.Equal(0.2, NColorBlending.Darken(0.8, 0.2, 1), 9);
            // 0.2·0.75 + 0.8·0.25 = 0.35, so the third argument is the weight on the second value.
            Assert.Equal(0.35, NColorBlending.Blend(0.2, 0.8, 0.25), 9);
            Assert.Equal(1, NColorBlending.Multiply(1, 1, 1));
            // These pin the cases where the burn or dodge quotient would have a zero denominator.
            Assert.Equal(1, NColorBlending.ColorBurn(1, 0, 1));
            Assert.Equal(0, NColorBlending.ColorDodge(0, 1, 1));

            using var white = Image(1, 1, Color.White);
            using var added = NColorBlending.GetBlendingImgs(white, white, MODE.LINEAR_DODGE, 1);
            // White plus white clamps to 255, and black minus white clamps to 0.
            Assert.Equal(255, added.GetPixel(0, 0).R);
            using var black = Image(1, 1, Color.Black);
            using var taken = NColorBlending.GetBlendingImgs(black, white, MODE.SUBSTRACTION, 1);
            Assert.Equal(0, taken.GetPixel(0, 0).R);
        }

        [Fact]
        public void HsvConvertsBothWays()
        {
            Assert.Equal(Color.FromArgb(255, 0, 255, 0), NColorUtility.ColorFromHSV(120, 1, 1));
            // Hue 360 wraps back to red.
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), NColorUtility.ColorFromHSV(360, 1, 1));
            Color c = NColorUtility.ColorFromHSV(200, 0.5, 0.8);
            NColorUtility.ColorToHSV(c, out double h, out double s, out double v);
            // The round-trip tolerances are coarse because the colour is stored as bytes.
            Assert.Equal(200, h, 0);
            Assert.Equal(0.5, s, 2);
            Assert.Equal(0.8, v, 2);
            NColorUtility.ColorToHSV(Color.Black, out _, out s, out v);
            // Black has zero saturation and zero value.
            Assert.Equal((0.0, 0.0), (s, v));
        }

        [Fact]
        public void HslConvertsBothWays()
        {
            Assert.Equal(new List<double> { 0, 1, 0.5 }, NColorUtility.RGB2HSL(1, 0, 0));
            // Equal channels give zero saturation and a lightness equal to the channel.
            Assert.Equal(new List<double> { 0, 0, 0.4 }, NColorUtility.RGB2HSL(0.4, 0.4, 0.4));
            Assert.Equal(new List<double> { 1, 0, 0 }, NColorUtility.HSL2RGB(0, 1, 0.5));
            Assert.Equal(new List<double> { 0.3, 0.3, 0.3 }, NColorUtility.HSL2RGB(0.2, 0, 0.3));
            foreach (var rgb in new[] { new[] { 0.2, 0.4, 0.6 }, new[] { 0.3, 0.9, 0.1 }, new[] { 0.8, 0.1, 0.5 } })
            {
                var hsl = NColorUtility.RGB2HSL(rgb[0], rgb[1], rgb[2]);
                var back = NColorUtility.HSL2RGB(hsl[0], hsl[1], hsl[2]);
                for (int i = 0; i < 3; i++) Assert.Equal(rgb[i], back[i], 9);
            }
        }

        [Fact]
        public void GrayAndThreshold()
        {
            Assert.Equal(100, NColorUtility.RGBtoGray(100, 100, 100), 9);
            // LuminanceGray weights pure red by 0.2126.
            Assert.Equal(0.2126, NColorUtility.LuminanceGray(1, 0, 0), 9);
            Assert.Equal(255, NColorUtility.Threshold(200, 200, 200, 128, 255, 0));
            // Channels at 200 clear the threshold of 128 and take 255; channels at 100 take 0.
            Assert.Equal(0, NColorUtility.Threshold(100, 100, 100, 128, 255, 0));
        }

        [Fact]
        public void ColoursInterpolateOnTheByteScale()
        {
            // Inputs are on 0..1 but results are on 0..255: the midpoint (0.5, 0.2, 1)·255 =
            // (127.5, 51, 255).
            Assert.Equal(new List<double> { 127.5, 51, 255 }, NColorUtility.InterpolateColor(new List<double> { 0, 0, 1 }, new List<double> { 1, 0.4, 1 }));
            var steps = NColorUtility.InterpolateColors(new List<double> { 0, 0, 0 }, new List<double> { 1, 1, 1 }, 3);
            // Three steps include both ends, so the middle step is 127.5.
            Assert.Equal(new[] { 0.0, 127.5, 255 }, new[] { steps[0][0], steps[1][1], steps[2][2] });
        }

        [Fact]
        public void BrightnessContrastTableIsClamped()
        {
            var identity = NColorUtility.BrightnessContrastLUT(0, 1);
            Assert.Equal(256, identity.Count);
            // Brightness 0 and contrast 1 give the identity over all 256 entries.
            Assert.Equal(Enumerable.Range(0, 256), identity);
            var brighter = NColorUtility.BrightnessContrastLUT(0.1, 1);
            // Brightness 0.1 adds 25, and 250 clips at 255.
            Assert.Equal((25, 255), (brighter[0], brighter[250]));
            var contrast = NColorUtility.BrightnessContrastLUT(0, 2);
            // With contrast 2 the values fit (v − 128)·2 + 128 clipped to 0..255: 100 gives 72,
            // 200 gives 255 and 0 gives 0.
            Assert.Equal((0, 72, 255), (contrast[0], contrast[100], contrast[200]));
        }
    }
}
