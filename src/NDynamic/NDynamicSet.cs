/*
 * Builds and runs a mass-spring system in which Graph keeps lists of Node point masses and Edge
 * springs. Its Init methods lay out preset shapes by appending nodes and then edges that reference
 * them, and Move advances the system. Each Move step first overwrites every node's force with an
 * attractor pull plus a z-directed term. Next, every edge adds its spring force to both of its
 * ends, and only then does each node integrate. An edge's rest length is its nodes' distance at
 * creation unless code overrides it.
 */
using JALVETEC.Core.NGeometry;
using JALVETEC.Core.NUtility.NMath;
using System;
using System.Collections.Generic;

namespace JALVETEC.Core.NDynamic
{
    public class NDynamicSet
    {
        #region FIELD
        #endregion

        #region CLASS
        public class Graph
        {
            public List<Node> nodes = new List<Node>();
            public List<Edge> edges = new List<Edge>();

            #region INITIAL
            /// <summary>
            /// Lays out one preset chosen by type. The thread, fabric, curtain and tensileStructure
            /// cases index nodes from 0, so they need an empty graph (call Clear first). dx and dy
            /// are the spacings between rx and ry evenly spaced columns and rows across x0..x1 and
            /// y0..y1.
            /// </summary>
            public void InitTemplate(int rx, int ry, double x0, double y0, double x1, double y1, double z, TYPE type)
            {
                Random rnd;
                double dx, dy;
                dx = (x1- x0) / (rx - 1);
                dy = (y1 - y0) / (ry - 1);
                

                switch (type)
                {
                    // Ignores the bounds and places rx free nodes 0.1 apart on x at z = 4, with
                    // masses of 0.2, 0.3 and so on, rising by 0.1.
                    case TYPE.particle:
                        for (int j = 0; j < rx; j++)
                        {
                            AddNode(new NVector3d(j*0.1, 0, 4), NVector3d.Zero(),0.2+j*0.1);
                            
                        }
                        break;

                    case TYPE.particleLine:
                        InitParticleLine(rx, new NVector3d(x0, y0, z), new NVector3d(x1, y1, z));
                        break;

                    // Builds a chain of rx nodes 0.1 apart on x at z = 4. Each link's rest length
                    // is that initial 0.1, and only the last node is pinned.
                    case TYPE.thread:
                        for (int i = 0; i < rx; i++)
                        {
                            AddNode(new NVector3d(i * 0.1, 0, 4),NVector3d.Zero(), 1);
                            
                           

                        }

                        for (int i = 0; i < rx - 1; i++)
                        {
                            AddEdge(nodes[i], nodes[i + 1]);
                        }
                        nodes[nodes.Count - 1].Fixed = true;
                    
                        break;

                    // Adds nodes only, with no edges, so each node moves independently.
                    case TYPE.grid:
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                AddNode(new NVector3d(x0 + i * dx, y0 + j * dy, z),NVector3d.Zero(), 1);

                            }

                        }
                        break;

                    case TYPE.fabric:
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                AddNode(new NVector3d(x0 + i * dx, y0 + j * dy, z), NVector3d.Zero(), 1);

                            }

                        }

                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                // k = j * rx + i is the row-major index. Linking each node to its
                                // left neighbour (k - 1) and to the node in the previous row (k -
                                // rx) covers every horizontal and vertical pair once.
                                var k = j * rx+i;
                                if (i != 0 ) AddEdge(nodes[k-1], nodes[k]);
                                if (j != 0) AddEdge(nodes[k-rx], nodes[k]);
                            }

                        }
                        break;

                    case TYPE.curtain:
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                AddNode(new NVector3d(x0 + i * dx, y0 + j * dy, z), NVector3d.Zero(), 1);

                            }

                        }
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                var k = j * rx + i;
                                if (i != 0) AddEdge(nodes[k - 1], nodes[k]);
                                if (j != 0) AddEdge(nodes[k - rx], nodes[k]);
                                // Adds both diagonals: one from the previous row's left neighbour
                                // and one from the next row's left neighbour. The second is
                                // skipped on the last row, where k + rx - 1 would leave the grid.
                                if (i != 0&&j!=0) AddEdge(nodes[k - rx-1], nodes[k]);
                                if (i != 0 && j != ry-1) AddEdge(nodes[k +rx -1], nodes[k]);
                            }
                        }
                        // Pins the whole first row (j = 0).
                        for (int i = 0; i < rx; i++)
                        {
                            nodes[i] .Fixed = true;
                        }

                        break;

                    case TYPE.tensileStructure:
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                AddNode(new NVector3d(x0 + i * dx, y0 + j * dy, z), NVector3d.Zero(), 1);

                            }

                        }
                        for (int j = 0; j < ry; j++)
                        {
                            for (int i = 0; i < rx; i++)
                            {
                                var k = j * rx + i;
                                if (i != 0) AddEdge(nodes[k - 1], nodes[k]);
                                if (j != 0) AddEdge(nodes[k - rx], nodes[k]);
                                if (i != 0 && j != 0) AddEdge(nodes[k - rx - 1], nodes[k]);
                                if (i != 0 && j != ry - 1) AddEdge(nodes[k + rx - 1], nodes[k]);
                            }
                        }
                        // Pins the first column, the end of the first row, the last node and the
                        // node at row ry/2, column rx/2, and sets z of two of them to 0. For
                        // example, rx = ry = 10 pins index 55, which is i = 5, j = 5.
                        for (int j = 0; j < ry; j++)
                        {
                            nodes[j*rx] .Fixed = true;
                        }
                        nodes[rx-1].Fixed = true;
                        nodes[rx-1].p.z=-0;
                        nodes[rx*ry-1].Fixed = true;
                        nodes[rx*ry/2+rx/2].Fixed = true;
                        nodes[rx * ry / 2 + rx / 2].p.z = -0;
                        // Covers every edge in the graph, including edges created before this
                        // call, and sets each rest length to 0.1.
                        foreach (var e in edges)
                        {
                            e.targetLength = 0.1;
                        }

                        break;
                    case TYPE.network:
                        // Places 200 nodes at random inside x -15..-5, y 13..18 and z 13..18. Each
                        // of the 19,900 pairs gets an edge with probability 0.1, about 1,990
                        // edges, with a random rest length from 0.3 to just under 8.3.
                        rnd = new Random();
                        for (int j = 0; j < 200; j++)
                        {
                            AddNode(new NVector3d(-15 + rnd.NextDouble()*10, 13 +rnd.NextDouble() * 5, 13 + rnd.NextDouble() * 5), NVector3d.Zero(), 1);
                            
                        }
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            for (int j = i+1; j < nodes.Count; j++)
                            {
                                if (NMath.rnd.NextDouble()<0.1)
                                {
                                    var e = AddEdge(nodes[i], nodes[j]);
                                    e.targetLength = NMath.rnd.NextDouble() * 8+0.3;
                                }
                                
                            }
                        }
                        break;
                    default:
                        break;
                }
                
                
            }

            /// <summary>
            /// Appends an rx by ry grid with the same horizontal, vertical and diagonal springs as
            /// the curtain case. Every index is offset by start, so existing nodes are left intact,
            /// and nothing is pinned.
            /// </summary>
            public void InitGridXY(int rx, int ry, double x0, double y0, double x1, double y1, double z)
            {
                double dx, dy;
                dx = (x1 - x0) / (rx - 1);
                dy = (y1 - y0) / (ry - 1);
                int start = nodes.Count;
                for (int j = 0; j < ry; j++)
                {
                    for (int i = 0; i < rx; i++)
                    {
                        AddNode(new NVector3d(x0 + i * dx, y0 + j * dy, z), NVector3d.Zero(), 1);

                    }

                }

                for (int j = 0; j < ry; j++)
                {
                    for(int i=0;i<rx;i++)
                    {
                        int ind = j * rx + i;
                        if (i != 0) AddEdge(nodes[start + ind-1], nodes[start + ind]);
                        if (j != 0) AddEdge(nodes[start + ind-rx], nodes[start + ind]);
                        if (i != 0 && j != 0) AddEdge(nodes[start + ind - rx-1], nodes[start + ind]);
                        if (i != 0 && j != ry - 1) AddEdge(nodes[start + ind + rx - 1], nodes[start + ind]);
                    }
                }

            }

            /// <summary>
            /// Places rx nodes evenly from p0 to p1 inclusive at fractions i / (rx - 1), so rx = 3
            /// gives 0, 0.5 and 1. It then links consecutive nodes.
            /// </summary>
            public void InitThread(int rx, NVector3d p0, NVector3d p1)
            {
                double dx;
                dx = 1.0 / (rx - 1);
                int start = nodes.Count;
                for (int i = 0; i < rx; i++)
                {
                    AddNode(NVector3d.Plus(p0, NVector3d.Sub(p1,p0).Mult(i).Mult(dx)), NVector3d.Zero(), 1);


                }

                for(int i=0;i< rx-1; i++)
                {
                    AddEdge(nodes[start + i], nodes[start + i+1]);
                }
            }

            /// <summary>
            /// Uses the same evenly spaced placement as InitThread but creates no edges.
            /// </summary>
            public void InitParticleLine( int rx, NVector3d p0, NVector3d p1)
            {
                double dx;
                dx = 1.0 / (rx - 1);
                
                for (int i = 0; i < rx; i++)
                {
                    AddNode(NVector3d.Plus(p0, NVector3d.Sub(p1, p0).Mult(i).Mult(dx)), NVector3d.Zero(), 1);


                }
            }

            /// <summary>
            /// Builds a box truss along x in which each of rx stations has four nodes at (p0.y,
            /// p0.z), (p1.y, p0.z), (p1.y, p1.z) and (p0.y, p1.z). Reusing p for all four nodes
            /// works because the Node constructor copies the coordinates.
            /// </summary>
            public void InitTruss(int rx, NVector3d p0, NVector3d p1)
            {
                double dx;
                dx = 1.0 / ( rx - 1);
                int start = nodes.Count;
                int edgeStart = edges.Count;
                for (int i = 0; i < rx; i++)
                {
                    NVector3d p = p0.Clone(); p.x = p0.x + (p1.x - p0.x) * i * dx;

                    AddNode(p, NVector3d.Zero(), 1);
                    p.y = p1.y;
                    AddNode(p, NVector3d.Zero(), 1);
                    p.z = p1.z;
                    AddNode(p, NVector3d.Zero(), 1);
                    p.y = p0.y;
                    AddNode(p, NVector3d.Zero(), 1);

                }

                for(int i=0;i<rx;i++)
                {
                    // Within a station there are the four sides and both diagonals, 6 edges.
                    // Toward the next station, each node links to all four of that station's
                    // nodes, 16 edges, so rx stations give 6rx + 16(rx - 1) edges.
                    int ind = i * 4;
                    AddEdge(nodes[start + ind + 0], nodes[start + ind+1]);
                    AddEdge(nodes[start + ind + 1], nodes[start + ind + 2]);
                    AddEdge(nodes[start + ind + 2], nodes[start + ind + 3]);
                    AddEdge(nodes[start + ind + 3], nodes[start + ind + 0]);
                    AddEdge(nodes[start + ind + 0], nodes[start + ind + 2]);
                    AddEdge(nodes[start + ind + 1], nodes[start + ind + 3]);
                    if(i != rx - 1)
                    {
                        AddEdge(nodes[start + ind + 0], nodes[start + ind + 4]);
                        AddEdge(nodes[start + ind + 1], nodes[start + ind + 5]);
                        AddEdge(nodes[start + ind + 2], nodes[start + ind + 6]);
                        AddEdge(nodes[start + ind + 3], nodes[start + ind + 7]);
                        
                        AddEdge(nodes[start + ind + 0], nodes[start + ind + 5]);
                        AddEdge(nodes[start + ind + 1], nodes[start + ind + 6]);
                        AddEdge(nodes[start + ind + 2], nodes[start + ind + 7]);
                        AddEdge(nodes[start + ind + 3], nodes[start + ind + 4]);

                        AddEdge(nodes[start + ind + 0], nodes[start + ind + 6]);
                        AddEdge(nodes[start + ind + 1], nodes[start + ind + 7]);
                        AddEdge(nodes[start + ind + 2], nodes[start + ind + 4]);
                        AddEdge(nodes[start + ind + 3], nodes[start + ind + 5]);

                        AddEdge(nodes[start + ind + 0], nodes[start + ind + 7]);
                        AddEdge(nodes[start + ind + 1], nodes[start + ind + 4]);
                        AddEdge(nodes[start + ind + 2], nodes[start + ind + 5]);
                        AddEdge(nodes[start + ind + 3], nodes[start + ind + 6]);
                    }
                }

                // Only the edges created by this call get spring constant 2, and the first
                // station's four nodes are pinned.
                foreach (var e in edges.GetRange(edgeStart, edges.Count - edgeStart))
                {
                    e.springConstant = 2;
                }

                nodes[start + 0].Fixed = true;
                nodes[start + 1].Fixed = true;
                nodes[start + 2].Fixed = true;
                nodes[start + 3].Fixed = true;
            }

            public void Clear()
            {
                nodes.Clear();
                edges.Clear();
            }

            #endregion

            #region METHOD
            /// <summary>
            /// Node copies _p0 and _u0 component-wise, so later changes to the passed vectors do
            /// not move the node.
            /// </summary>
            public Node AddNode( NVector3d _p0, NVector3d _u0, double _mass )
            {
                Node n = new Node(_p0, _u0, _mass);
                
                this.nodes.Add(n);
                return n;
            }

            /// <summary>
            /// The rest length is fixed from the nodes' distance at this moment.
            /// </summary>
            public Edge AddEdge(Node n0, Node n1)
            {
                Edge e = new Edge(n0, n1);
                edges.Add(e);
                return e;
            }

            /// <summary>
            /// Runs step iterations of dt each. The attractor term has magnitude 0.1 * exp(-0.1 *
            /// L^2) toward atr, about 0.067 at distance 2 and near zero beyond a few units. g
            /// scales the z axis, so its sign sets that term's direction.
            /// </summary>
            public void Move(NVector3d atr, double damping, double g,double dt,double groundZ,int step)
            {
                for (int k = 0; k < step; k++)
                {
                    foreach (var n in nodes)
                    {
                        NVector3d dir = NVector3d.Sub(atr, n.p);
                        double length = dir.Length();
                        dir.Unitize();
                        // Uses assignment, not addition, so the forces from the previous step are
                        // discarded here.
                        n.f = NVector3d.Add(NVector3d.Scale(dir, Math.Exp(-0.1 * length*length) * 0.1), NVector3d.Scale(NVector3d.ZAxis(),g));
                    }
                    foreach (var e in edges)
                    {
                        e.ApplySpringForce();
                        
                    }
                    foreach (var n in nodes)
                    {
                        n.Move(dt,damping, groundZ);
                    }




                }
            }
            #endregion
        }


        public class Node
        {
            #region FIELD
            /// <summary>
            /// p is the position, f the force accumulated for the current step, u the velocity and
            /// m the mass. Move divides by m, so m must be non-zero.
            /// </summary>
            public NVector3d p = NVector3d.Origin( );
            public NVector3d f = NVector3d.Zero( );
            public NVector3d u = NVector3d.Zero( );
            public double m = 0;

            /// <summary>
            /// Pinned nodes still receive forces, but Move leaves them in place.
            /// </summary>
            public bool Fixed = false;
            #endregion

            #region METHOD
            public Node( NVector3d _p0, NVector3d _u0, double _mass )
            {
                p = new NVector3d( _p0.x, _p0.y, _p0.z );
                u = new NVector3d( _u0.x, _u0.y, _u0.z );
                m = _mass;
            }

            /// <summary>
            /// Damped semi-implicit Euler: velocity is scaled by damping and then gains f * dt / m,
            /// and the new velocity moves the position. For example, damping 0.9, u.z = -1 and f =
            /// 0 give u.z = -0.9, and p.z falls by 0.9 dt.
            /// </summary>
            public void Move(double dt,double damping,double groundZ)
            {
                if (Fixed) return;
                u.Mult(damping);
                u.Add( NVector3d.Scale( f,  dt / m ) );
                p.Add(NVector3d.Scale(u, dt ) );

                // Below groundZ the node is put back on the ground, and any downward velocity is
                // reflected upward at full speed.
                if (p.z < groundZ)
                {
                    p.z = groundZ;
                    if (u.z < 0) u.z = -u.z;
                }
            }

            /// <summary>
            /// Ignores n2 and returns the same constant, sqrt(1.5² + 0.5² + 3 · 2²) · 5 =
            /// sqrt(14.5) · 5 ≈ 19.04.
            /// </summary>
            public double DesiredDistanceTo(Node n2)
            {
                double dx = 1.5;
                double dy = 0.5;
                double dz = 2;
                return Math.Sqrt(dx * dx + dy * dy+dz*dz*3)*5;
            }

            
            #endregion
        }

        /// <summary>
        /// A linear spring that holds references to two nodes, so it acts on their live positions
        /// and forces.
        /// </summary>
        public class Edge
        {
            #region FIELD
            public Node n0, n1;

            public double targetLength = 0;

            public double springConstant = 0.8;
            #endregion

            #region METHOD
            public Edge( Node _n0, Node _n1 )
            {
                n0 = _n0;
                n1 = _n1;

                targetLength = n0.p.Distance(n1.p);
                Console.WriteLine(targetLength);
            }

            


            /// <summary>
            /// Hooke force (len - targetLength) * springConstant along the unit vector from n0 to
            /// n1. A stretched edge pulls n0 toward n1 and n1 toward n0 by equal amounts. For
            /// example, len 1.2, target 1 and constant 0.8 give 0.16 on each end.
            /// </summary>
            public void ApplySpringForce()
            {
                NVector3d dif = NVector3d.Sub(n1.p, n0.p);
                double len = dif.Length();
                dif.Unitize();
                
                n0.f.Add(NVector3d.Scale( dif, (len - targetLength)*springConstant));
                n1.f.Sub(NVector3d.Scale( dif, (len - targetLength)*springConstant));
            }

            #endregion
        }

        /// <summary>
        /// Selects the layout that Graph.InitTemplate builds.
        /// </summary>
        public enum TYPE
        {
            particle,
            particleLine,
            thread,
            grid,
            fabric,
            curtain,
            tensileStructure,
            network
        }
        #endregion
    }
}
