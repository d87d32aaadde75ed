/*
 * Exercises the grid fluid FulidSystem.Fluid and the spring graph NDynamicSet.Graph. The fluid
 * tests address cells as i + j·xn, put density and velocity into cell (30, 15) and run one step.
 * They check that density moves with the flow, that setParam feeds into step, and that step
 * removes most of the divergence. The graph tests check node and edge counts for each template,
 * where templates place and pin their nodes, that the Init methods append to what the graph
 * already holds, and how Move pulls springs and nodes.
 */
using System;
using System.Linq;
using JALVETEC.Core.NDynamic;
using JALVETEC.Core.NGeometry;
using Xunit;
using TYPE = JALVETEC.Core.NDynamic.NDynamicSet.TYPE;

namespace JALVETEC.Core.Tests
{
    public class DynamicTests
    {
        [Fact]
        public void FluidCarriesDensityAlongItsVelocity()
        {
            var fluid = new FulidSystem.Fluid();
            // Row-major index of cell (30, 15).
            int source = 30 + 15 * fluid.xn;
            fluid.addDensity(30, 15, 100);
            fluid.addVelocity(30, 15, -40, -40);
            // addVelocity stores the given velocity in the cell unchanged.
            Assert.Equal(-40, fluid.Vx[source]);
            double before = fluid.density.Sum();

            fluid.step();

            Assert.True(fluid.density[source] < 50);
            // A velocity of (−40, −40) carries the peak back one cell in both x and y, to index
            // source − 1 − xn.
            Assert.Equal(source - 1 - fluid.xn, fluid.density.IndexOf(fluid.density.Max()));
            // A step may lose up to 15% of the total density but must not add any.
            Assert.InRange(fluid.density.Sum(), before * 0.85, before);
            Assert.NotEqual(0, fluid.Vy[source]);
        }

        [Fact]
        public void FluidStepReadsTheParametersSet()
        {
            var fluid = new FulidSystem.Fluid();
            fluid.addDensity(30, 15, 100);
            fluid.addVelocity(30, 15, 5, 5);
            fluid.setParam(0, 0, 0);
            fluid.step();
            // With all three parameters at zero, the step leaves the 100 in place. The extra 0.01
            // is the uniform background that an untouched fluid also shows after a step.
            Assert.Equal(100.01, fluid.density[30 + 15 * fluid.xn], 9);
        }

        [Fact]
        public void FluidStepKeepsAUniformDensityAndProjectsOutDivergence()
        {
            var fluid = new FulidSystem.Fluid();
            fluid.step();
            Assert.Equal(0.01, fluid.density[30 + 15 * fluid.xn], 9);

            // Sums squared central differences over interior cells 2..57 by 2..27. The row width
            // of 60 is written into the indices, so this assumes xn is 60.
            double Divergence() => Enumerable.Range(2, 26).Sum(j => Enumerable.Range(2, 56).Sum(i =>
                Math.Pow(fluid.Vx[i + 1 + j * 60] - fluid.Vx[i - 1 + j * 60] + fluid.Vy[i + (j + 1) * 60] - fluid.Vy[i + (j - 1) * 60], 2)));
            for (int j = 1; j < 29; j++)
                for (int i = 1; i < 59; i++)
                {
                    // A Gaussian outward field around (30, 15) with spread 25. It is almost pure
                    // divergence, so the projection has plenty to remove.
                    double g = Math.Exp(-((i - 30) * (i - 30) + (j - 15) * (j - 15)) / 25.0) * 0.01;
                    fluid.addVelocity(i, j, (i - 30) * g, (j - 15) * g);
                }
            double before = Divergence();
            fluid.setParam(0.0005, 0, 0);
            fluid.step();
            // One step must bring the divergence below a tenth of its starting value.
            Assert.True(Divergence() < before * 0.1);
        }

        [Theory]
        [InlineData(TYPE.particle, 4, 0)]
        [InlineData(TYPE.particleLine, 4, 0)]
        [InlineData(TYPE.thread, 4, 3)]
        [InlineData(TYPE.grid, 12, 0)]
        [InlineData(TYPE.fabric, 12, 17)]
        [InlineData(TYPE.curtain, 12, 29)]
        [InlineData(TYPE.tensileStructure, 12, 29)]
        [InlineData(TYPE.network, 200, -1)]
        public void EachTemplateBuildsItsNetwork(TYPE type, int nodes, int edges)
        {
            var g = new NDynamicSet.Graph();
            // Arguments 4 and 3 give a 4 × 3 layout. The grid-based templates make 12 nodes and
            // the line-based ones make 4. Thread joins its 4 nodes with 3 edges, and network makes
            // 200 nodes whose edge count is not checked (−1).
            g.InitTemplate(4, 3, 0, 0, 3, 2, 1, type);
            Assert.Equal(nodes, g.nodes.Count);
            if (edges >= 0) Assert.Equal(edges, g.edges.Count);
        }

        [Fact]
        public void TemplatesPlaceAndPinTheirNodes()
        {
            var g = new NDynamicSet.Graph();
            g.InitTemplate(4, 3, 0, 0, 3, 2, 1, TYPE.particleLine);
            // The particle line reaches (3, 2, 1) at its last node, and node 1 sits at x = 1.
            Assert.Equal((3.0, 2.0, 1.0), (g.nodes[3].p.x, g.nodes[3].p.y, g.nodes[3].p.z));
            Assert.Equal(1, g.nodes[1].p.x, 9);

            g.Clear();
            g.InitTemplate(4, 3, 0, 0, 3, 2, 1, TYPE.curtain);
            // Curtain pins exactly its first row of 4 nodes.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Enumerable.Range(0, 12).Where(i => g.nodes[i].Fixed));

            g.Clear();
            g.InitTemplate(4, 3, 0, 0, 3, 2, 1, TYPE.tensileStructure);
            // Every tensile edge has a target length of 0.1, and nodes 0, 3, 4, 8 and 11 are
            // pinned.
            Assert.All(g.edges, e => Assert.Equal(0.1, e.targetLength));
            Assert.Equal(new[] { 0, 3, 4, 8, 11 }, Enumerable.Range(0, 12).Where(i => g.nodes[i].Fixed));
        }

        [Fact]
        public void InitShapesAppendToTheGraph()
        {
            var g = new NDynamicSet.Graph();
            g.InitGridXY(3, 3, 0, 0, 2, 2, 0);
            // A 3 × 3 grid gives 9 nodes and 20 edges: 12 along rows and columns plus 2 diagonals
            // in each of the 4 cells.
            Assert.Equal((9, 20), (g.nodes.Count, g.edges.Count));

            g.InitThread(5, new NVector3d(0, 0, 0), new NVector3d(4, 0, 0));
            // A thread of 5 appends 5 nodes and 4 edges. Its first edge starts at node 9, the
            // first new node, and its points run along x from 0 to 4 at spacing 1, so node 12 is
            // at x = 3.
            Assert.Equal((14, 24), (g.nodes.Count, g.edges.Count));
            Assert.Same(g.nodes[9], g.edges[20].n0);
            Assert.Equal(3, g.nodes[12].p.x, 9);

            g.InitParticleLine(3, new NVector3d(0, 0, 0), new NVector3d(0, 2, 0));
            // A particle line adds nodes but no edges.
            Assert.Equal((17, 24), (g.nodes.Count, g.edges.Count));

            g.Clear();
            g.InitTruss(3, new NVector3d(0, 0, 0), new NVector3d(2, 1, 1));
            // A truss of 3 gives 12 nodes and 50 edges, all with spring constant 2, and pins 4
            // nodes.
            Assert.Equal((12, 50), (g.nodes.Count, g.edges.Count));
            Assert.Equal((2.0, 0.0, 1.0), (g.nodes[11].p.x, g.nodes[11].p.y, g.nodes[11].p.z));
            Assert.All(g.edges, e => Assert.Equal(2, e.springConstant));
            Assert.Equal(4, g.nodes.Count(n => n.Fixed));

            g.Clear();
            g.InitThread(3, new NVector3d(0, 0, 0), new NVector3d(2, 0, 0));
            g.InitTruss(2, new NVector3d(0, 0, 0), new NVector3d(1, 1, 1));
            // The truss counts its pins from its own first node, so after a 3-node thread they sit
            // at indices 3..6. Thread edges use constant 0.8 and truss edges use 2.
            Assert.Equal(new[] { 3, 4, 5, 6 }, Enumerable.Range(0, g.nodes.Count).Where(i => g.nodes[i].Fixed));
            Assert.Equal(new[] { 0.8, 0.8, 2 }, g.edges.Take(3).Select(e => e.springConstant));

            g.Clear();
            Assert.Empty(g.nodes);
            Assert.Empty(g.edges);
        }

        [Fact]
        public void MovePullsSpringsTogetherAndDropsFreeNodesToTheGround()
        {
            var g = new NDynamicSet.Graph();
            var a = g.AddNode(new NVector3d(0, 0, 0), NVector3d.Zero(), 1);
            var b = g.AddNode(new NVector3d(1, 0, 0), NVector3d.Zero(), 1);
            g.AddEdge(a, b);
            b.p.x = 3;
            // One Move on a unit spring stretched to 3 moves both ends 0.016 toward each other,
            // equal and opposite.
            g.Move(new NVector3d(100, 100, 100), 1, 0, 0.1, -10, 1);
            Assert.Equal(0.016, a.p.x, 9);
            Assert.Equal(2.984, b.p.x, 9);

            g.Clear();
            g.InitTemplate(3, 2, 0, 0, 1, 1, 0, TYPE.thread);
            g.Move(new NVector3d(100, 100, 100), 1, -1, 0.1, 3, 200);
            // After this Move the last thread node is at z = 4, while the first two sit between 3
            // and 3.99.
            Assert.Equal(4, g.nodes[2].p.z);
            Assert.All(g.nodes.Take(2), n => Assert.InRange(n.p.z, 3, 3.99));

            var pulled = g.AddNode(new NVector3d(1, 0, 3), NVector3d.Zero(), 1);
            // A node 1 away from the point given as Move's first argument is pulled toward it, so
            // its x drops below 1.
            g.Move(new NVector3d(0, 0, 3), 1, 0, 1, 3, 1);
            Assert.True(pulled.p.x < 1);
        }
    }
}
