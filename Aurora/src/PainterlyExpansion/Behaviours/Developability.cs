/*
 * Drives a mesh toward developability by iterating on per-face normals and then moving vertices to
 * fit them. CalculateEnergy builds three correction terms for every face normal, or only for the
 * listed active faces. The terms are a pull toward similar neighbour normals, a push to make the
 * normal perpendicular to the face's edges, and a pull toward unit length; CalculateForce blends
 * them into the normal array in place. The PlanarizeMesh overloads then read those normals and
 * shift each vertex toward the area-weighted average of its adjacent faces' planes, writing into a
 * PlanktonMesh or into a duplicated Mesh. Normal arrays are indexed by face, while edgeRange and
 * activeRange are indexed by vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rhino.Geometry;
using Grasshopper.Kernel.Geometry;
using Plankton;
using PlanktonGh;
using System.Windows.Forms;

namespace PainterlyExpansion.Behaviours
{
    /// <summary>
    /// Holds no fields; every method works only on the meshes and arrays passed in, so the caller
    /// owns the normal array that successive CalculateEnergy calls update in place.
    /// </summary>
    public class Developability
    {
        /// <summary>
        /// Reads positions and topology from m and applies each offset to the same vertex index in
        /// pMesh, so the two must share vertex numbering, and n must hold one normal per face of m.
        /// Each parallel iteration handles one vertex, and positions are read only from m, so every
        /// vertex sees the unmoved mesh whatever the order of iterations.
        /// </summary>
        public PlanktonMesh PlanarizeMesh(Mesh m, PlanktonMesh pMesh, Vector3f[] n, bool border, double borderDist, List<double> edgeRange)
        {
            System.Threading.Tasks.Parallel.For(0, m.Vertices.Count, i =>
            {
                float totalArea = 0;
                Vector3f avgSlop = new Vector3f(0, 0, 0);
                foreach (int f in m.Vertices.GetVertexFaces(i))
                {
                    // The 2/3 factor scales every area alike, so it cancels when avgSlop is
                    // divided by totalArea; only the relative face areas weight the result.
                    float area = ComputeTriangleArea(m.Vertices[m.Faces[f].A], m.Vertices[m.Faces[f].B], m.Vertices[m.Faces[f].C]) * 2f / 3f;
                    Point3d centroid = m.Vertices[m.Faces[f].A] + m.Vertices[m.Faces[f].B] + m.Vertices[m.Faces[f].C];
                    centroid /= 3;
                    Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);
                    Vector3f iN = n[f];
                    iN.Unitize();
                    // Signed distance of the vertex from the plane through the face centroid with
                    // unit normal iN; slop below is the move that drops the vertex onto that
                    // plane, scaled by area. Example: a vertex 0.2 above a plane with normal
                    // (0,0,1) gives slop (0,0,-0.2) times area.
                    float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);
                    Vector3f slop = -iN * length * area;
                    avgSlop += slop;
                    totalArea += area;
                }
                // Area-weighted mean of the per-face moves; when neighbouring planes disagree, no
                // single plane is met exactly.
                avgSlop /= totalArea;
                // Near the border the move is scaled by edgeRange clamped to borderDist and
                // divided by borderDist. Example: borderDist 2 and edgeRange 0.5 keep 0.25 of the
                // move, while edgeRange 3 or more keeps all of it.
                if (border)
                {
                    double edgeRangeValue = edgeRange[i];
                    if (edgeRangeValue > borderDist)
                    {
                        edgeRangeValue = borderDist;
                    }
                    edgeRangeValue /= borderDist;
                    avgSlop = (Vector3f)((Vector3d)avgSlop * edgeRangeValue);
                }
                Point3f oP = RhinoSupport.ToPoint3f(pMesh.Vertices[i]) + avgSlop;
                RhinoSupport.MoveVertex(pMesh.Vertices, i, avgSlop);
            });
            return pMesh;
        }

        /// <summary>
        /// Same as the overload above, but adjacency comes from vFt: row i lists up to 16 face
        /// indices of vertex i, ended early by -1. A vertex with more faces than the sixteen
        /// columns has only those listed taken into account.
        /// </summary>
        public PlanktonMesh PlanarizeMesh(Mesh m, PlanktonMesh pMesh, Vector3f[] n, bool border, double borderDist, List<double> edgeRange, int[,] vFt)
        {
            System.Threading.Tasks.Parallel.For(0, m.Vertices.Count, i =>
            {
                float totalArea = 0;
                Vector3f avgSlop = new Vector3f(0, 0, 0);
                for (int j = 0; j < 16; j++)
                {
                    int fIndx = vFt[i, j];
                    if (fIndx == -1)
                        break;

                    float area = ComputeTriangleArea(m.Vertices[m.Faces[fIndx].A], m.Vertices[m.Faces[fIndx].B], m.Vertices[m.Faces[fIndx].C]) * 2f / 3f;
                    Point3d centroid = m.Vertices[m.Faces[fIndx].A] + m.Vertices[m.Faces[fIndx].B] + m.Vertices[m.Faces[fIndx].C];
                    centroid /= 3;
                    Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);
                    Vector3f iN = n[fIndx];
                    iN.Unitize();
                    float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);
                    Vector3f slop = -iN * length * area;
                    avgSlop += slop;
                    totalArea += area;
                }
                avgSlop /= totalArea;
                if (border)
                {
                    double edgeRangeValue = edgeRange[i];
                    if (edgeRangeValue > borderDist)
                    {
                        edgeRangeValue = borderDist;
                    }
                    edgeRangeValue /= borderDist;
                    avgSlop = (Vector3f)((Vector3d)avgSlop * edgeRangeValue);
                }
                Point3f pointOld = RhinoSupport.ToPoint3f(pMesh.Vertices[i]);
                Point3f oP = pointOld + avgSlop;

                // Skips the move when the offset has non-finite coordinates, as happens when a
                // vertex has no listed faces and totalArea stays 0.
                if (oP.IsValid)
                {
                    RhinoSupport.MoveVertex(pMesh.Vertices, i, avgSlop);
                }

            });
            return pMesh;
        }

        /// <summary>
        /// Only vertices listed in activeVerts whose activeRange is above 0 are moved; the entries
        /// of activeVerts are vertex indices into m, pMesh, vFt, edgeRange and activeRange.
        /// </summary>
        public PlanktonMesh PlanarizeMesh(Mesh m, PlanktonMesh pMesh, Vector3f[] n, bool border, double borderDist, List<double> edgeRange, int[,] vFt, int[] activeVerts, float[] activeRange)
        {
            System.Threading.Tasks.Parallel.For(0, activeVerts.Length, s =>
            {
                int i = activeVerts[s];
                // An activeRange at or below 0 leaves the vertex untouched even when it is listed.
                if (activeRange[i] > 0)
                {
                    float totalArea = 0;
                    Vector3f avgSlop = new Vector3f(0, 0, 0);
                    for (int j = 0; j < 16; j++)
                    {
                        int fIndx = vFt[i, j];
                        if (fIndx == -1)
                            break;

                        float area = ComputeTriangleArea(m.Vertices[m.Faces[fIndx].A], m.Vertices[m.Faces[fIndx].B], m.Vertices[m.Faces[fIndx].C]) * 2f / 3f;
                        Point3d centroid = m.Vertices[m.Faces[fIndx].A] + m.Vertices[m.Faces[fIndx].B] + m.Vertices[m.Faces[fIndx].C];
                        centroid /= 3;
                        Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);
                        Vector3f iN = n[fIndx];
                        iN.Unitize();
                        float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);
                        Vector3f slop = -iN * length * area;
                        avgSlop += slop;
                        totalArea += area;
                    }
                    avgSlop /= totalArea;

                    if (border)
                    {
                        double edgeRangeValue = edgeRange[i];
                        if (edgeRangeValue > borderDist)
                        {
                            edgeRangeValue = borderDist;
                        }
                        edgeRangeValue /= borderDist;
                        avgSlop = (Vector3f)((Vector3d)avgSlop * edgeRangeValue);
                    }

                    Point3f pointOld = RhinoSupport.ToPoint3f(pMesh.Vertices[i]);
                    // oP is built from half the offset and serves only the validity test;
                    // MoveVertex receives the full avgSlop. A zero offset is skipped as well.
                    Point3f oP = pointOld + avgSlop / 2;
                    if (oP.IsValid && !avgSlop.IsZero && avgSlop.IsValid)
                    {
                        RhinoSupport.MoveVertex(pMesh.Vertices, i, avgSlop);
                    }
                }

            });
            return pMesh;
        }

        /// <summary>
        /// Returns a moved copy of m and leaves m itself unchanged. All reads come from m and each
        /// iteration writes only its own index in the copy, so iterations do not interfere.
        /// </summary>
        public Mesh PlanarizeMesh(Mesh m, Vector3f[] n, int[,] vFt)
        {
            Mesh pMesh = m.DuplicateMesh();
            System.Threading.Tasks.Parallel.For(0, m.Vertices.Count, i =>
            {
                float totalArea = 0;
                Vector3f avgSlop = new Vector3f(0, 0, 0);
                for (int j = 0; j < 16; j++)
                {
                    int fIndx = vFt[i, j];
                    if (fIndx == -1)
                        break;

                    float area = ComputeTriangleArea(m.Vertices[m.Faces[fIndx].A], m.Vertices[m.Faces[fIndx].B], m.Vertices[m.Faces[fIndx].C]) * 2f / 3f;
                    Point3d centroid = m.Vertices[m.Faces[fIndx].A] + m.Vertices[m.Faces[fIndx].B] + m.Vertices[m.Faces[fIndx].C];
                    centroid /= 3;
                    Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);
                    Vector3f iN = n[fIndx];
                    iN.Unitize();
                    float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);
                    Vector3f slop = -iN * length * area;
                    avgSlop += slop;
                    totalArea += area;
                }
                avgSlop /= totalArea;

                // The copy still holds m's position for index i here, because only iteration i
                // writes that entry.
                Point3f pointOld = pMesh.Vertices[i];
                Point3f oP = pointOld + avgSlop;
                if (oP.IsValid)
                {
                    pMesh.Vertices[i] = oP;
                }


            });
            return pMesh;
        }

        /// <summary>
        /// Copy-returning variant limited to activeVerts whose activeRange is above 0; every other
        /// vertex keeps its position from m.
        /// </summary>
        public Mesh PlanarizeMesh(Mesh m, Vector3f[] n, float[] activeRange, int[,] vFt, int[] activeVerts)
        {
            Mesh pMesh = m.DuplicateMesh();
            System.Threading.Tasks.Parallel.For(0, activeVerts.Length, s =>
            {
                int i = activeVerts[s];
                if (activeRange[i] > 0)
                {
                    float totalArea = 0;
                    Vector3f avgSlop = new Vector3f(0, 0, 0);
                    for (int j = 0; j < 16; j++)
                    {
                        int fIndx = vFt[i, j];
                        if (fIndx == -1)
                            break;

                        float area = ComputeTriangleArea(m.Vertices[m.Faces[fIndx].A], m.Vertices[m.Faces[fIndx].B], m.Vertices[m.Faces[fIndx].C]) * 2f / 3f;
                        Point3d centroid = m.Vertices[m.Faces[fIndx].A] + m.Vertices[m.Faces[fIndx].B] + m.Vertices[m.Faces[fIndx].C];
                        centroid /= 3;
                        Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);
                        Vector3f iN = n[fIndx];
                        iN.Unitize();
                        float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);
                        Vector3f slop = -iN * length * area;
                        avgSlop += slop;
                        totalArea += area;
                    }
                    avgSlop /= totalArea;

                    Point3f pointOld = pMesh.Vertices[i];
                    Point3f oP = pointOld + avgSlop;
                    if (oP.IsValid)
                    {
                        pMesh.Vertices[i] = oP;
                    }

                }

            });
            return pMesh;
        }

        /// <summary>
        /// Uses Rhino's own vertex-to-face lookup instead of a table, and has no border scaling.
        /// </summary>
        public PlanktonMesh PlanarizeMesh(Mesh m, PlanktonMesh pMesh, Vector3f[] n)
        {

            System.Threading.Tasks.Parallel.For(0, m.Vertices.Count, i =>
            {
                float totalArea = 0;
                Vector3f avgSlop = new Vector3f(0, 0, 0);
                foreach (int f in m.Vertices.GetVertexFaces(i))
                {
                    float area = ComputeTriangleArea(m.Vertices[m.Faces[f].A], m.Vertices[m.Faces[f].B], m.Vertices[m.Faces[f].C]) * 2f / 3f;
                    Point3d centroid = m.Vertices[m.Faces[f].A] + m.Vertices[m.Faces[f].B] + m.Vertices[m.Faces[f].C];
                    centroid /= 3;
                    Point3f cP = new Point3f((float)centroid.X, (float)centroid.Y, (float)centroid.Z);

                    Vector3f iN = n[f];
                    iN.Unitize();

                    float length = (float)Vector3f.Multiply(m.Vertices[i] - cP, iN);

                    Vector3f slop = -iN * length * area;
                    avgSlop += slop;
                    totalArea += area;
                }

                avgSlop /= totalArea;
                Point3f pointOld = RhinoSupport.ToPoint3f(pMesh.Vertices[i]);
                Point3f oP = pointOld + avgSlop;

                if (oP.IsValid)
                {
                    RhinoSupport.MoveVertex(pMesh.Vertices, i, avgSlop);
                }

            });


            return pMesh;
        }


        /// <summary>
        /// All three term arrays are filled from the current normals before CalculateForce changes
        /// n, so each term sees the same normals rather than partly updated ones. delta is passed
        /// on as the exponent d of SigmoidDeriv, not as the threshold itself.
        /// </summary>
        public void CalculateEnergy(Mesh m, Vector3f[] n, float delta, float nf, float pf, float uf)
        {
            Vector3f[] n1 = new Vector3f[n.Length];
            Vector3f[] n2 = new Vector3f[n.Length];
            Vector3f[] n3 = new Vector3f[n.Length];

            CalculateNeighbours(m, n, n1, delta);
            CalculatePlanarization(m, n2, n);
            LengthNormalization(m, n, n3);
            CalculateForce(n, n1, n2, n3, nf, pf, uf);
        }

        /// <summary>
        /// aFT supplies up to three neighbouring faces per face, with -1 for none, and fV the three
        /// vertex indices of each face, so this overload treats every face as a triangle.
        /// </summary>
        public void CalculateEnergy(Mesh m, Vector3f[] n, float delta, float nf, float pf, float uf, int[,] aFT, int[,] fV)
        {
            Vector3f[] n1 = new Vector3f[n.Length];
            Vector3f[] n2 = new Vector3f[n.Length];
            Vector3f[] n3 = new Vector3f[n.Length];

            CalculateNeighbours(m, n, n1, delta, aFT);
            CalculatePlanarization(m, n2, n, fV);
            LengthNormalization(m, n, n3);
            CalculateForce(n, n1, n2, n3, nf, pf, uf);
        }

        /// <summary>
        /// Only faces in activeFaces get terms and updates; the other entries of n1, n2 and n3 keep
        /// their zero defaults and the other normals stay unchanged.
        /// </summary>
        public void CalculateEnergy(Mesh m, Vector3f[] n, float delta, float nf, float pf, float uf, int[,] aFT, int[,] fV, int[] activeFaces)
        {
            Vector3f[] n1 = new Vector3f[n.Length];
            Vector3f[] n2 = new Vector3f[n.Length];
            Vector3f[] n3 = new Vector3f[n.Length];

            CalculateNeighbours(m, n, n1, delta, aFT, activeFaces);
            CalculatePlanarization(m, n2, n, fV, activeFaces);
            LengthNormalization(m, n, n3, activeFaces);
            CalculateForce(n, n1, n2, n3, nf, pf, uf, activeFaces);
        }

        /// <summary>
        /// Runs the same four steps as the active-face overload above, on activeFaces.
        /// </summary>
        public void CalculateEnergy(Mesh m, Vector3f[] n, float delta, float nf, float pf, float uf, int[,] aFT, int[,] fV, float[] activeRange, int[] activeFaces, int[] activeVerts)
        {
            Vector3f[] n1 = new Vector3f[n.Length];
            Vector3f[] n2 = new Vector3f[n.Length];
            Vector3f[] n3 = new Vector3f[n.Length];

            CalculateNeighbours(m, n, n1, delta, aFT, activeFaces);
            CalculatePlanarization(m, n2, n, fV, activeFaces);
            LengthNormalization(m, n, n3, activeFaces);
            CalculateForce(n, n1, n2, n3, nf, pf, uf, activeFaces);
        }

        /// <summary>
        /// Adds to each normal the weighted mean of its three terms. Example: nf 1, pf 2 and uf 1
        /// add (n1 + 2·n2 + n3)/4. Dividing by the sum of the weights means only their ratios
        /// matter, and the step stays a mean of the terms.
        /// </summary>
        public void CalculateForce(Vector3f[] n, Vector3f[] n1, Vector3f[] n2, Vector3f[] n3, float nf, float pf, float uf)
        {
            Parallel.For(0, n.Length, i =>
            {
                Vector3f nA = (n1[i] * nf + n2[i] * pf + n3[i] * uf) / (nf + pf + uf);
                n[i] += nA;
            });
        }
        /// <summary>
        /// Updates only the normals listed in activeFaces.
        /// </summary>
        public void CalculateForce(Vector3f[] n, Vector3f[] n1, Vector3f[] n2, Vector3f[] n3, float nf, float pf, float uf, int[] activeFaces)
        {
            Parallel.For(0, activeFaces.Length, s =>
            {
                int i = activeFaces[s];
                Vector3f nA = (n1[i] * nf + n2[i] * pf + n3[i] * uf) / (nf + pf + uf);
                n[i] += nA;
            });
        }

        /// <summary>
        /// Returns the derivative of t²/(t²+δ) with δ = 10^-d. It is 0 at t = 0, peaks at t =
        /// √(δ/3) and then falls off. Example: d 2 gives δ 0.01; t 0.1 gives 2·0.1·0.01/0.02² = 5,
        /// and t 1 gives about 0.0196.
        /// </summary>
        public float SigmoidDeriv(float t, float d)
        {
            float delta = (float)Math.Pow(10, -d);
            return (float)(2f * t * delta / Math.Pow(t * t + delta, 2));
        }

        //Computing Unary function terms
        public void CalculateNeighbours(Mesh m, Vector3f[] normals, Vector3f[] n1, float delta)
        {
            // For each face, steps toward adjacent face normals. Each neighbour adds the unit
            // direction from this normal to its own, weighted by SigmoidDeriv of their distance,
            // so close but unequal neighbours pull hardest and very different or identical ones
            // barely count. The weighted mean is halved twice, which caps the term at a quarter of
            // a unit step.
            Parallel.For(0, m.Faces.Count, i =>
            {
                float totalWeight = 0;
                Vector3f neighbourVertex = new Vector3f(0, 0, 0);
                Vector3f mainVertex = normals[i];

                foreach (int f in m.Faces.AdjacentFaces(i))
                {
                    Vector3f v = normals[f] - mainVertex;
                    float length = v.Length;
                    v.Unitize();

                    float weight = SigmoidDeriv(length, delta);
                    Vector3f slop = v * 0.5f * weight;
                    neighbourVertex += slop;
                    totalWeight += weight;
                }
                // When every weight is 0, as with no neighbours or only identical normals, the
                // term stays the zero vector instead of dividing by zero.
                if (totalWeight > 0)
                    neighbourVertex /= totalWeight;
                n1[i] = neighbourVertex * 0.5f;

            });
        }

        /// <summary>
        /// Neighbours come from aFT, three columns per face with -1 for a missing neighbour.
        /// </summary>
        public void CalculateNeighbours(Mesh m, Vector3f[] normals, Vector3f[] n1, float delta, int[,] aFT)
        {
            Parallel.For(0, m.Faces.Count, i =>
            {
                float totalWeight = 0;
                Vector3f neighbourVertex = new Vector3f(0, 0, 0);
                Vector3f mainVertex = normals[i];

                for (int j = 0; j < 3; j++)
                {
                    int nId = aFT[i, j];
                    if (nId != -1)
                    {
                        Vector3f v = normals[nId] - mainVertex;
                        float length = v.Length;
                        v.Unitize();

                        float weight = SigmoidDeriv(length, delta);
                        Vector3f slop = v * 0.5f * weight;

                        neighbourVertex += slop;
                        totalWeight += weight;
                    }

                }
                if (totalWeight > 0)
                    neighbourVertex /= totalWeight;
                n1[i] = neighbourVertex * 0.5f;
            });
        }

        public void CalculateNeighbours(Mesh m, Vector3f[] normals, Vector3f[] n1, float delta, int[,] aFT, int[] activeFaceList)
        {
            // Only faces in activeFaceList are written; the other entries of n1 keep whatever they
            // held.
            Parallel.For(0, activeFaceList.Length, f =>
            {
                int i = activeFaceList[f];
                float totalWeight = 0;
                Vector3f neighbourVertex = new Vector3f(0, 0, 0);
                Vector3f mainVertex = normals[i];

                for (int j = 0; j < 3; j++)
                {
                    int nId = aFT[i, j];
                    if (nId != -1)
                    {
                        Vector3f v = normals[nId] - mainVertex;
                        float length = v.Length;
                        v.Unitize();

                        float weight = SigmoidDeriv(length, delta);
                        Vector3f slop = v * 0.5f * weight;

                        neighbourVertex += slop;
                        totalWeight += weight;
                    }

                }
                if (totalWeight > 0)
                    neighbourVertex /= totalWeight;
                n1[i] = neighbourVertex * 0.5f;
            });
        }

        //Computing Planarization function terms
        public void CalculatePlanarization(Mesh m, Vector3f[] n2, Vector3f[] normals)
        {
            // For each face, walks its edges in order, wrapping from the last vertex to the first.
            // For each edge it removes the normal's component along that edge, weighted by edge
            // length, and divides the sum by the perimeter. A normal perpendicular to every edge,
            // as a true plane normal is, gets a zero term. Example: an edge lying in the XY plane
            // against normal (0,0,1) has projection 0 and adds only to the perimeter.
            Parallel.For(0, m.Faces.Count, i =>
            {
                // Quads contribute four edges and triangles three.
                int[] faceVId = m.Faces[i].IsQuad
                    ? new int[] { m.Faces[i].A, m.Faces[i].B, m.Faces[i].C, m.Faces[i].D }
                    : new int[] { m.Faces[i].A, m.Faces[i].B, m.Faces[i].C };
                float totalDist = 0;
                Vector3f totalSlop = new Vector3f(0, 0, 0);
                for (int j = 0; j < faceVId.Length; j++)
                {
                    int currVId = faceVId[j];
                    int nextVId = faceVId[(j + 1) % faceVId.Length];

                    Point3f cvP = m.Vertices[currVId];
                    Vector3f v = m.Vertices[nextVId] - cvP;
                    float length = v.Length;
                    v.Unitize();

                    float projLength = (float)Vector3f.Multiply(normals[i], v);
                    Vector3f slop = -v * projLength * length;

                    totalSlop += slop;
                    totalDist += length;

                }
                totalSlop /= totalDist;
                n2[i] = totalSlop;

            });


        }
        /// <summary>
        /// Takes vertex indices from the three columns of fV, so every face is handled as a
        /// triangle.
        /// </summary>
        public void CalculatePlanarization(Mesh m, Vector3f[] n2, Vector3f[] normals, int[,] fV)
        {
            Parallel.For(0, m.Faces.Count, i =>
            {
                int[] faceVId = new int[3];
                for (int k = 0; k < 3; k++)
                {
                    faceVId[k] = fV[i, k];
                }

                float totalDist = 0;
                Vector3f totalSlop = new Vector3f(0, 0, 0);
                for (int j = 0; j < faceVId.Length; j++)
                {
                    int currVId = faceVId[j];
                    int nextVId = faceVId[(j + 1) % faceVId.Length];

                    Point3f cvP = m.Vertices[currVId];
                    Vector3f v = m.Vertices[nextVId] - cvP;
                    float length = v.Length;
                    v.Unitize();

                    float projLength = (float)Vector3f.Multiply(normals[i], v);
                    Vector3f slop = -v * projLength * length;

                    totalSlop += slop;
                    totalDist += length;

                }
                totalSlop /= totalDist;
                n2[i] = totalSlop;

            });


        }

        /// <summary>
        /// Only faces in activeFaces get a planarization term.
        /// </summary>
        public void CalculatePlanarization(Mesh m, Vector3f[] n2, Vector3f[] normals, int[,] fV, int[] activeFaces)
        {
            Parallel.For(0, activeFaces.Length, f =>
            {
                int i = activeFaces[f];
                int[] faceVId = new int[3];
                for (int k = 0; k < 3; k++)
                {
                    faceVId[k] = fV[i, k];
                }

                float totalDist = 0;
                Vector3f totalSlop = new Vector3f(0, 0, 0);
                for (int j = 0; j < faceVId.Length; j++)
                {
                    int currVId = faceVId[j];
                    int nextVId = faceVId[(j + 1) % faceVId.Length];
                    Point3f cvP = m.Vertices[currVId];
                    Vector3f v = m.Vertices[nextVId] - cvP;
                    float length = v.Length;
                    v.Unitize();

                    float projLength = (float)Vector3f.Multiply(normals[i], v);
                    Vector3f slop = -v * projLength * length;

                    totalSlop += slop;
                    totalDist += length;

                }
                totalSlop /= totalDist;
                n2[i] = totalSlop;
            });
        }

        //Computing Length Normalization function term
        public void LengthNormalization(Mesh m, Vector3f[] n, Vector3f[] n3)
        {
            // The term is unit(n) minus n, which lies along the normal and pulls its length toward
            // 1. Example: n = (0,0,2) gives (0,0,-1), and a unit normal gives zero.
            Parallel.For(0, m.Faces.Count, i =>
            {
                Vector3f normA = n[i];
                Vector3f normB = n[i];

                normB.Unitize();
                Vector3f slop = normB - normA;
                n3[i] = slop;
            });
        }
        public void LengthNormalization(Mesh m, Vector3f[] n, Vector3f[] n3, int[] activeFaces)
        {
            // Limited to activeFaces; the other entries of n3 are not written.
            Parallel.For(0, activeFaces.Length, f =>
            {
                int i = activeFaces[f];
                Vector3f normA = n[i];
                Vector3f normB = n[i];

                normB.Unitize();
                Vector3f slop = normB - normA;
                n3[i] = slop;
            });
        }
        /// <summary>
        /// Half the length of the cross product of two sides; every PlanarizeMesh overload calls it
        /// to weight faces. Example: (0,0,0), (1,0,0) and (0,1,0) give cross product (0,0,1) and
        /// area 0.5.
        /// </summary>
        public static float ComputeTriangleArea(Point3f A, Point3f B, Point3f C)
        {
            // Calculate the vectors representing two sides of the triangle
            Vector3f AB = B - A;
            Vector3f AC = C - A;

            // Calculate the cross product of the vectors
            Vector3f crossProduct = Vector3f.CrossProduct(AB, AC);

            // Calculate the area as half the magnitude of the cross product
            float area = 0.5f * crossProduct.Length;

            return area;
        }

    }
}
