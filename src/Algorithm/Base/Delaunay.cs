/*
 * Stores a list of NVector3d points and a few option flags. The constructor only keeps the list
 * and the two caller flags and sets checkSecondInteraction to true; the other fields keep their
 * default values.
 */
using System.Collections.Generic;
using JALVETEC.Core.NGeometry;

namespace JALVETEC.Core.Algorithm.Base
{
    public class Delaunay
    {
        private List<NVector3d> vs;
        /// <summary>
        /// Equals 2^-20, about 9.5e-7.
        /// </summary>
        private double EPSILON = 1.0 / 1048576.0;
        private bool selfIntersection;
        private bool autoDeleteion;
        private bool checkSecondInteraction;
        private List<List<double>> verticesOrigin;
        private List<double> open;
        private bool self;


        /// <summary>
        /// Construct the model.
        /// </summary>
        public Delaunay(List<NVector3d> vs, bool selfIntersection = true, bool autoDeleteion = false)
        {
            this.vs = vs;
            this.autoDeleteion = autoDeleteion;
            this.selfIntersection = selfIntersection;
            this.checkSecondInteraction = true;
        }

    }
}
