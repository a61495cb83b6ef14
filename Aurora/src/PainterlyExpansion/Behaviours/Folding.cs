/*
 * Pushes mesh vertices along their normals in a ripple pattern driven by distance to a set of
 * curves. For each vertex in searchList, every curve yields a signed factor from the vertex's
 * distance to the curve's closest point. The factor is a sine profile offset by 0.5, scaled by
 * force and by a linear fade that reaches zero at falloff. CalculateRipple averages these factors
 * over the curves and moves the PlanktonMesh vertex along its normal, while CalculateRippleFactor
 * returns the averaged scalar per vertex instead. Both need vertex normals on m and index vertices
 * alike in m and the range lists.
 */
using Grasshopper.Kernel.Geometry;
using Plankton;
using PlanktonGh;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grasshopper.Kernel;
namespace PainterlyExpansion.Behaviours
{
    public class Folding
    {
        /// <summary>
        /// nVec holds one displacement per vertex; each iteration writes only its own index i, and
        /// vertices not in searchList are not moved.
        /// </summary>
        public PlanktonMesh CalculateRipple(Mesh m, PlanktonMesh pMesh, List<int> searchList, List<float> activeRange, List<double> edgeRange, List<Curve> crvs, double borderDist, double distance, double force, double falloff)
        {
            Vector3d[] nVec = new Vector3d[m.Vertices.Count];
            Parallel.For(0, searchList.Count, h =>
            {
                int i = searchList[h];
                List<Vector3d> vFacts = new List<Vector3d>();

                for (int j = 0; j < crvs.Count; j++)
                {
                    Point3d cP = new Point3d(0, 0, 0);
                    Vector3d tG = new Vector3d(0, 0, 0);
                    Curve c = crvs[j];
                    double t = -1;
                    c.ClosestPoint(m.Vertices[i], out t);
                    if (t >= 0)
                    {
                        cP = c.PointAt(t);
                        tG = c.TangentAt(t);
                    }
                    if (t != -1)
                    {
                        double dist = cP.DistanceTo(m.Vertices[i]);
                        Plane init = new Plane(m.Vertices[i], m.Normals[i]);
                        Point3d pt = init.ClosestPoint(cP);
                        double project = pt.DistanceTo(cP);
                        if (project > distance / 5)
                        {
                            project = 1;
                        }
                        else
                        {
                            project /= distance / 5;
                        }

                        // Example: distance 10 and dist 2 give wave 0.2 and sin(0.1) - 0.5 ≈
                        // -0.40, so near a curve the vertex moves against its normal. The factor
                        // turns positive once dist/(2·distance) passes π/6, about dist 10.5 for
                        // distance 10.
                        double wave = (dist / (distance));
                        double waveOut = (dist / (distance / 2.5));
                        double finalFactor = Math.Sin(wave * 0.5) - 0.5;
                        double finalFactorOut = Math.Sin(waveOut * 0.5);

                        double div = 0;
                        // div fades linearly from 1 at the curve to 0 at falloff and beyond.
                        // Example: falloff 4 and dist 2 give 0.5, so with force 1 and activeRange
                        // 1 the move is about -0.20 along the unit normal.
                        if (dist >= falloff)
                        {
                            div = 1.0;
                        }
                        else
                        {
                            div = dist / falloff;
                        }
                        div = 1 - div;
                        Vector3d facVec = m.Normals[i];
                        facVec.Unitize();
                        double border = edgeRange[i];
                        if (border > borderDist)
                        {
                            border = borderDist;
                        }
                        border = border / borderDist;

                        facVec *= finalFactor * force * div * activeRange[i];
                        vFacts.Add(facVec);

                    }
                }
                // Each curve's vector is divided by the number of contributing curves, so the move
                // is their mean rather than their sum.
                foreach (Vector3d v in vFacts)
                {
                    nVec[i] += v / (double)vFacts.Count;
                }
                RhinoSupport.MoveVertex(pMesh.Vertices, i, nVec[i]);

            });



            return pMesh;
        }

        /// <summary>
        /// Returns a list sized to m's vertex count, holding 0 for vertices outside searchList;
        /// each iteration adds only to its own index i.
        /// </summary>
        public List<double> CalculateRippleFactor(Mesh m, PlanktonMesh pMesh, List<int> searchList, List<double> activeRange, List<double> edgeRange, List<Curve> crvs, double borderDist, double distance, double force, double falloff)
        {
            Vector3d[] nVec = new Vector3d[m.Vertices.Count];
            List<double> rFactor = new List<double>();
            rFactor.AddRange(new double[m.Vertices.Count]);
            Parallel.For(0, searchList.Count, h =>
            {
                int i = searchList[h];
                int count = 0;
                List<Vector3d> vFacts = new List<Vector3d>();

                for (int j = 0; j < crvs.Count; j++)
                {
                    Point3d cP = new Point3d(0, 0, 0);
                    Vector3d tG = new Vector3d(0, 0, 0);
                    Curve c = crvs[j];
                    double t = -1;
                    c.ClosestPoint(m.Vertices[i], out t);
                    if (t >= 0)
                    {
                        cP = c.PointAt(t);
                        tG = c.TangentAt(t);
                    }
                    if (t != -1)
                    {
                        double dist = cP.DistanceTo(m.Vertices[i]);
                        Plane init = new Plane(m.Vertices[i], m.Normals[i]);
                        Point3d pt = init.ClosestPoint(cP);
                        double project = pt.DistanceTo(cP);
                        if (project > distance / 5)
                        {
                            project = 1;
                        }
                        else
                        {
                            project /= distance / 5;
                        }

                        double wave = (dist / (distance));
                        double waveOut = (dist / (distance / 2.5));
                        double finalFactor = Math.Sin(wave * 0.5) - 0.5;
                        double finalFactorOut = Math.Sin(waveOut * 0.5);

                        double div = 0;
                        if (dist >= falloff)
                        {
                            div = 1.0;
                        }
                        else
                        {
                            div = dist / falloff;
                        }
                        div = 1 - div;

                        rFactor[i] += finalFactor * force * div;
                        count++;
                    }
                }
                // A vertex with no contributing curve keeps 0 instead of dividing by zero.
                if (count > 0)
                {
                    rFactor[i] /= count;
                }
            });



            return rFactor;
        }
    }

}
