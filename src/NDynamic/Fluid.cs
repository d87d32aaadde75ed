/*
 * Simulates a 2D incompressible fluid in the stable-fluids style on an xn by yn grid stored
 * row-major in flat lists. Each Fluid.step diffuses velocity, projects it divergence-free, advects
 * it along itself, projects again, and then diffuses and advects density along the result. The
 * static helpers read and write the same lists in place. Each helper ends with set_bnd, which
 * mirrors edge cells and zeroes the cells listed in cellFixed. GetR, GetG and GetB map a value in
 * 0..1 to a colour running from blue through green and yellow to red.
 */
using System;
using System.Collections.Generic;
using JALVETEC.Core.NGeometry;

namespace JALVETEC.Core.NDynamic
{
    public class FulidSystem
    {
        static void diffuse(double b, List<double> x, List<double> x0, double diff, double dt, int N, int xn, int yn, int iter, List<List<int>> ids)
        {
            // N here is the cell count set by Fluid (xn * yn), so with the defaults a = 0.0005 *
            // 1e-7 * 1798^2 ≈ 1.6e-4. c = 1 + 4a weights the cell against its four neighbours.
            double a = dt * diff * (N - 2) * (N - 2);
            lin_solve(b, x, x0, a, 1 + 4 * a, N, xn, yn, iter, ids);
        }

        /// <summary>
        /// Gauss-Seidel relaxation of x = (x0 + a * neighbour sum) / c over the interior cells. x
        /// is updated in place, so each sweep already uses the new values of the cells to the left
        /// and above. Boundaries are reset after every sweep so that the next sweep reads current
        /// edge values.
        /// </summary>
        static void lin_solve(double b, List<double> x, List<double> x0, double a, double c, int N, int xn, int yn, int iter, List<List<int>> ids)
        {
            double cRecip = 1.0 / c;
            for (int k = 0; k < iter; k++)
            {
                for (int j = 1; j < yn - 1; j++)
                {
                    for (int i = 1; i < xn - 1; i++)
                    {
                        x[getIndex(i, j, xn)] = (x0[getIndex(i, j, xn)] + a * (x[getIndex(i + 1, j, xn)] + x[getIndex(i - 1, j, xn)] + x[getIndex(i, j + 1, xn)] + x[getIndex(i, j - 1, xn)])) * cRecip;
                    }
                }
                set_bnd(b, x, N, xn, yn, ids);
            }
        }

        static int getIndex(int x, int y, int xn)
        {
            return x + y * xn;
        }

        /// <summary>
        /// b chooses which component is reflected: 2 negates across the top and bottom rows, 1
        /// negates across the left and right columns, and any other value copies the neighbour.
        /// Corners are averaged afterwards because they read the edge cells just written. Each ids
        /// entry is an [x, y] cell that is forced to 0 last, whatever the solve produced.
        /// </summary>
        static void set_bnd(double b, List<double> x, int N, int xn, int yn, List<List<int>> ids)
        {

            for (int i = 1; i < xn - 1; i++)
            {
                x[getIndex(i, 0, xn)] = b == 2 ? -x[getIndex(i, 1, xn)] : x[getIndex(i, 1, xn)];
                x[getIndex(i, yn - 1, xn)] = b == 2 ? -x[getIndex(i, yn - 2, xn)] : x[getIndex(i, yn - 2, xn)];
            }

            for (int j = 1; j < yn - 1; j++)
            {
                x[getIndex(0, j, xn)] = b == 1 ? -x[getIndex(1, j, xn)] : x[getIndex(1, j, xn)];
                x[getIndex(xn - 1, j, xn)] = b == 1 ? -x[getIndex(xn - 2, j, xn)] : x[getIndex(xn - 2, j, xn)];
            }


            x[getIndex(0, 0, xn)] = 0.5 * (x[getIndex(1, 0, xn)] + x[getIndex(0, 1, xn)]);
            x[getIndex(0, yn - 1, xn)] = 0.5 * (x[getIndex(1, yn - 1, xn)] + x[getIndex(0, yn - 2, xn)]);
            x[getIndex(xn - 1, 0, xn)] = 0.5 * (x[getIndex(xn - 2, 0, xn)] + x[getIndex(xn - 1, 1, xn)]);
            x[getIndex(xn - 1, yn - 1, xn)] = 0.5 * (x[getIndex(xn - 2, yn - 1, xn)] + x[getIndex(xn - 1, yn - 2, xn)]);

            for (int i = 0; i < ids.Count; i++)
            {
                x[getIndex(ids[i][0], ids[i][1], xn)] = 0;
            }
        }

        /// <summary>
        /// Semi-Lagrangian transport: each interior cell traces back along its velocity by dt0 * v
        /// and bilinearly samples d0 at that point. For example, dt = 0.0005 and N = 1800 give dt0
        /// = 0.899, and velocX = 2 at ig = 5 gives _X = 3.202, i0 = 3, t1 = 0.202 and s1 = 0.798.
        /// </summary>
        static void advect(double b, List<double> d, List<double> d0, List<double> velocX, List<double> velocY, double dt, int N, int xn, int yn, List<List<int>> ids)
        {
            int i0, j0, i1, j1;
            double x, y, s0, t0, s1, t1, dt0x, dt0y;

            dt0x = dt * (N - 2);
            dt0y = dt * (N - 2);

            double _X, _Y;
            int ig, jg;
            for (jg = 1, _Y = 1; jg < yn - 1; ++jg, ++_Y)
            {
                for (ig = 1, _X = 1; ig < xn - 1; ++ig, ++_X)
                {
                    x = dt0x * velocX[getIndex(ig, jg, xn)];
                    y = dt0y * velocY[getIndex(ig, jg, xn)];
                    _X = ig - x;
                    _Y = jg - y;
                    // Clamping to 0.5..n - 1.5 keeps both i0 and i1 = i0 + 1 inside the grid, so
                    // the sample never reads past the outermost row or column.
                    if (_X < 0.5)
                        _X = 0.5;
                    if (_X > xn - 2 + 0.5)
                        _X = xn - 2 + 0.5;
                    i0 = (int)(Math.Floor(_X));
                    i1 = i0 + 1;

                    if (_Y < 0.5)
                        _Y = 0.5;
                    if (_Y > yn - 2 + 0.5)
                        _Y = yn - 2 + 0.5;
                    j0 = (int)(Math.Floor(_Y));
                    j1 = j0 + 1;
                    t1 = _X - i0;
                    s1 = 1 - t1;
                    t0 = _Y - j0;
                    s0 = 1 - t0;



                    d[getIndex(ig, jg, xn)] =
                        s1 * (s0 * d0[getIndex(i0, j0, xn)] + t0 * d0[getIndex(i0, j1, xn)])
                        + t1 * (s0 * d0[getIndex(i1, j0, xn)] + t0 * d0[getIndex(i1, j1, xn)]);
                }
            }
            set_bnd(b, d, N, xn, yn, ids);
        }

        /// <summary>
        /// Removes divergence from the velocity field. It writes the central-difference divergence
        /// into div, solves for p with a = 1 and c = 4, and then subtracts the pressure gradient. p
        /// and div are caller-supplied scratch lists whose contents are overwritten.
        /// </summary>
        static void project(List<double> velocX, List<double> velocY, List<double> p, List<double> div, int N, int xn, int yn, int iter, List<List<int>> ids)
        {
            for (int j = 1; j < yn - 1; j++)
            {
                for (int i = 1; i < xn - 1; i++)
                {
                    div[getIndex(i, j, xn)] = -0.5 * (
                            velocX[getIndex(i + 1, j, xn)]
                            - velocX[getIndex(i - 1, j, xn)]
                            + velocY[getIndex(i, j + 1, xn)]
                            - velocY[getIndex(i, j - 1, xn)]
                        ) / N;
                    p[getIndex(i, j, xn)] = 0;
                }
            }

            set_bnd(0, div, N, xn, yn, ids);
            set_bnd(0, p, N, xn, yn, ids);
            lin_solve(0, p, div, 1, 4, N, xn, yn, iter, ids);

            for (int j = 1; j < yn - 1; j++)
            {
                for (int i = 1; i < xn - 1; i++)
                {
                    velocX[getIndex(i, j, xn)] -= 0.5 * (p[getIndex(i + 1, j, xn)] - p[getIndex(i - 1, j, xn)]) * N;
                    velocY[getIndex(i, j, xn)] -= 0.5 * (p[getIndex(i, j + 1, xn)] - p[getIndex(i, j - 1, xn)]) * N;
                }
            }
            // The x component is reflected on the left and right walls and the y component on the
            // top and bottom walls.
            set_bnd(1, velocX, N, xn, yn, ids);
            set_bnd(2, velocY, N, xn, yn, ids);
        }


        /// <summary>
        /// Scales each channel by 255. For example, value 0.375 gives R = (382.5 - 255) / 255 = 0.5
        /// → 127, G = 1 → 255 and B = 0.
        /// </summary>
        static int[] GetFalseColor(double value)
        {
            int[] v = new int[3];
            v[0] = (int)(GetR(value) * 255);
            v[1] = (int)(GetG(value) * 255);
            v[2] = (int)(GetB(value) * 255);
            return v;
        }

        /// <summary>
        /// Each channel first normalises value into 0..1 using min and max, then follows a
        /// piecewise-linear ramp. Red rises from 0 at 0.25 to 1 at 0.5 and stays at 1 above that.
        /// </summary>
        static double GetR(double value, double min = 0, double max = 1)
        {
            value = (value - min) / (max - min);
            if (value <= 0.25)
                return 0.0;
            else if (value <= 0.50)
                return (1020 * value - 255.0) / 255.0;
            return 1.0;
        }

        static double GetG(double value, double min = 0, double max = 1)
        {
            value = (value - min) / (max - min);
            if (value <= 0.25)
                return (1020 * value) / 255.0;
            else if (value <= 0.50)
                return 1.0;
            return (-510 * value + 510.0) / (255.0);
        }

        static double GetB(double value, double min = 0, double max = 1)
        {
            value = (value - min) / (max - min);
            if (value <= 0.25)
                return (-512.0 * value + 128.0) / 255;
            return 0.0;
        }

        



        /// <summary>
        /// Holds the simulation state. The constructor sizes every list to xn * yn entries once, so
        /// xn and yn must not change afterwards unless the lists are rebuilt.
        /// </summary>
        public class Fluid
        {
            #region FIELD

            public int N = 0;
            public int xn = 60;
            public int yn = 30;

            public double dt;
            public double diff;
            public double visc;

            public List<double> s;
            public List<double> density;
            public List<double> Vx;
            public List<double> Vy;
            public List<double> Vx0;
            public List<double> Vy0;

            public int iter = 16;
            public int SCALE = 1;
            public double t = 0;
            public double visScale = 0.01;

            /// <summary>
            /// Each entry is an [x, y] pair. set_bnd zeroes that cell in every field it touches,
            /// which makes the cell an obstacle.
            /// </summary>
            public List<List<int>> cellFixed = new List<List<int>>();
            #endregion

            #region METHOD
            public Fluid(double dt = 0.0005, double diffusion = 0.0000001, double viscosity = 0.0000001)
            {
                // N is computed once from the default xn and yn (60 * 30 = 1800) and also serves
                // as the scale factor in diffuse, advect and project.
                N = xn * yn;

                this.dt = dt;
                this.diff = diffusion;
                this.visc = viscosity;

                s = new List<double>();
                density = new List<double>();

                Vx = new List<double>();
                Vx0 = new List<double>();
                Vy = new List<double>();
                Vy0 = new List<double>();

                for (int i = 0; i < N; i++)
                {
                    s.Add(0);
                    // Density starts at a uniform 0.01, while s is only a scratch buffer for the
                    // density diffusion.
                    density.Add(0.01);
                    Vx.Add(0);
                    Vx0.Add(0);
                    Vy.Add(0);
                    Vy0.Add(0);


                }
            }

            public void setParam(double dt = 0.0005, double diffusion = 0.0000001, double viscosity = 0.0000001)
            {

                this.dt = dt;
                this.diff = diffusion;
                this.visc = viscosity;
            }

            /// <summary>
            /// Order matters. Vx0/Vy0 receive the diffused velocity and are projected using Vx/Vy
            /// as scratch. They then advect velocity back into Vx/Vy, which are projected again
            /// with Vx0/Vy0 as scratch. Density is diffused into s and advected back along the
            /// final Vx/Vy, so after each call Vx, Vy and density hold the state.
            /// </summary>
            public void step()
            {
                diffuse(1, Vx0, Vx, visc, dt, N, xn, yn, iter, cellFixed);
                diffuse(2, Vy0, Vy, visc, dt, N, xn, yn, iter, cellFixed);

                project(Vx0, Vy0, Vx, Vy, N, xn, yn, iter, cellFixed);

                advect(1, Vx, Vx0, Vx0, Vy0, dt, N, xn, yn, cellFixed);
                advect(2, Vy, Vy0, Vx0, Vy0, dt, N, xn, yn, cellFixed);

                project(Vx, Vy, Vx0, Vy0, N, xn, yn, iter, cellFixed);

                diffuse(0, s, density, diff, dt, N, xn, yn, iter, cellFixed);
                advect(0, density, s, Vx, Vy, dt, N, xn, yn, cellFixed);
            }

            /// <summary>
            /// The index is x + y * xn, so x must lie in 0..xn - 1 for the amount to land in the
            /// intended cell. The amount adds to the value already there.
            /// </summary>
            public void addDensity(int x, int y, double amount)
            {
                int index = getIndex(x, y, xn);
                this.density[index] += amount;
            }

            public void addVelocity(int x, int y, double amountX, double amountY)
            {
                int index = getIndex(x, y, xn);
                Vx[index] += amountX;
                Vy[index] += amountY;
            }

            public void renderV()
            {

                for (int i = 0; i < yn; i++)
                {
                    for (int j = 0; j < xn; j++)
                    {
                        double x = j * SCALE;
                        double y = i * SCALE;
                        double vx = Vx[getIndex(j, i, xn)];
                        double vy = Vy[getIndex(j, i, xn)];

                        if (Math.Abs(vx) >= 0.1 || Math.Abs(vy) > 0.1)
                        {
                        }
                    }
                }


            }




            #endregion
        }
    }
}
