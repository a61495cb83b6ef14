/*
 * Turns the mouse cursor into a point on a mesh, then sculpts the mesh or paints per-vertex values
 * at a list of brush sample points. Each sample carries a key code that picks the brush. Codes 0,
 * 1 and 13 paint into the caller's activeRange array, one float per vertex clamped to 0..1. Code 2
 * smooths toward neighbor centroids, and codes 3 and 4 push vertices along a view direction.
 * SculptVertices is the entry point that finds the vertices near each sample and sends them to the
 * painter and sculpt helpers.
 */
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.Cuda;
using ILGPU.Runtime.CPU;
using PainterlyExpansion.PainterlyTags;
using PainterlyExpansion.PainterlyTypes;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input.Custom;
using Rhino.UI;
using Rhino.UI.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using static PainterlyExpansion.Functions;
using static PainterlyExpansion.PainterlyTypes.PainterlyTypes;
using Color = System.Drawing.Color;

namespace Aurora.Utilities
{
    public class MouseInput
    {
        #region Mouse Input and Mesh Sculpting

        /// <summary>
        /// Casts the active viewport's pick ray through the cursor against the mesh. When there are
        /// several hits, it keeps the one nearest the camera.
        /// </summary>
        public static Point3d mousePosition(bool PErun, RhinoDoc RhinoDocument, Mesh mesh, out Vector3d camDir, out bool activeMouse)
        {
            camDir = new Vector3d();
            Point3d worldPt = new Point3d();

            List<double> dists = new List<double>();
            List<Point3d> pts = new List<Point3d>();
            int intersectPt = 0;

            Line ln = new Line();
            Point3d camPt = RhinoDocument.Views.ActiveView.ActiveViewport.CameraLocation;

            if (PErun == true)
            {
                Point2d screenPt = MouseCursor.Location;
                Point2d point = RhinoDocument.Views.ActiveView.ScreenToClient(screenPt);
                // The ray is only built when PErun is true. Otherwise ln stays a default line, no
                // hits are collected, and the method returns a default point with activeMouse
                // false.
                ln = RhinoDocument.Views.ActiveView.ActiveViewport.ClientToWorld(point);
                Point3d[] intersectPts = Intersection.MeshLine(mesh, ln);
                if (intersectPts != null && intersectPts.Length > 0)
                {
                    pts.AddRange(intersectPts);
                    double min = double.MaxValue;
                    for (int i = 0; i < intersectPts.Length; i++)
                    {
                        double dist = intersectPts[i].DistanceTo(camPt);
                        if (dist < min) { min = dist; intersectPt = i; }
                    }
                }
            }

            if (pts.Count > 0)
            {
                activeMouse = true;
                worldPt = pts[intersectPt];
                // camDir is the unit vector from the ray's start point to the chosen hit.
                // StandardBrush later moves vertices along it.
                camDir = (pts[intersectPt] - ln.From);
                camDir.Unitize();
            }
            else
            {
                activeMouse = false;
            }
            return worldPt;
        }

        /// <summary>
        /// Runs one brush step for all samples. samples, keys and camDir are read by the same
        /// index, so they must line up one to one.
        /// </summary>
        public static Mesh SculptVertices(Mesh mesh, float[] activeRange, List<Point3d> samples, List<int> searchList, Vector3 minBounds, List<int> keys, List<Vector3d> camDir, double mRad, bool kDown, double sculptingForce, MeshTopology meshTopology)
        {
            List<int> lapList = new List<int>();
            List<int>[] mouseIndices = new List<int>[1];
            lapList.AddRange(searchList);

            // Vertex lookup and painting run only while the key is down and every sample has a
            // key. Otherwise mouseIndices keeps its single null slot, which the sculpt loop below
            // skips.
            if ((kDown) && (samples.Count == keys.Count))
            {
                mouseIndices = new List<int>[samples.Count];
                 for (int i = 0; i < samples.Count; i++)
                {
                    mouseIndices[i] = new List<int>();
                }
                SpatialHash sHash = new SpatialHash();
                // The hash uses mRad as its cell size, so each search returns candidate vertices
                // near the sample. The brushes still test the exact distance themselves.
                sHash.CreateSpatialHash(mesh, minBounds, (float)mRad, mesh.Vertices.Count);
                for (int i = 0; i < samples.Count; i++)
                {
                    mouseIndices[i].AddRange(SpatialHash.SearchHashGrid(sHash, new Vector3(samples[i]), minBounds, (float)mRad, mesh.Vertices.Count, sHash.offsets3D));
                    if ((keys[i] == 2) || (keys[i] == 3) || (keys[i] == 4)) { lapList.AddRange(mouseIndices[i]); };
                }

                bool EDrun = false;
                // A single key 13 anywhere in the list is enough to build the naked-edge curves,
                // which mousePainter measures against in edge mode.
                for (int r = 0; r < keys.Count; r++)
                {
                    if (keys[r] == 13)
                    {
                        EDrun = true;
                    }
                }
                Curve[] edgeCurves = new Curve[0];
                if (EDrun == true)
                {
                    Polyline[] p = mesh.GetNakedEdges();
                    Curve[] polyList = new Curve[p.Length];
                    Parallel.For(0, p.Length, j =>
                    {
                        polyList[j] = p[j].ToNurbsCurve();
                    });
                    edgeCurves = Curve.JoinCurves(polyList);
                } 

                // Samples run in parallel, but every mousePainter call holds a lock on
                // activeRange. Overlapping samples can touch the same vertex, so the writes are
                // serialized.
                Parallel.For(0, mouseIndices.Length, i =>
                {
                    for (int j = 0; j < mouseIndices[i].Count; j++)
                    {
                        lock (activeRange)
                        {
                            mousePainter(mouseIndices[i][j], i, mesh, activeRange, samples, keys, edgeCurves, mRad);
                        }
                    }
                });
            }

            double brushStrength = 0;
            Vector3f[] smoothVecs = new Vector3f[mesh.Vertices.Count];
            Vector3f[] brushVecs = new Vector3f[mesh.Vertices.Count];

            if (kDown)
            {
                Boolean isChanged = false;
                for (int j = 0; j < mouseIndices.Length; j++)
                {
                    if (mouseIndices[j] == null) { continue; }
                    if (keys[j] == 2)
                    {
                        isChanged = true;
                        // Smoothing returns offsets instead of moving vertices, so the
                        // contributions of several smoothing samples add up in smoothVecs. They
                        // are applied together afterwards.
                        Vector3f[] sampleVecs = MouseInput.LaplacianSmoothVector(mesh, mouseIndices[j], mRad, samples[j], 1, brushStrength, sculptingForce, meshTopology.vertexTopology.ConnectedVertices);
                        for (int k = 0; k < sampleVecs.Length; k++)
                        {
                            smoothVecs[k] += sampleVecs[k];
                        }
                    }
                    else if ((keys[j] == 3) || (keys[j] == 4))
                    {
                        isChanged = true;
                        // The push and pull brush edits the mesh directly. Later samples therefore
                        // see the vertices already moved by earlier ones.
                        mesh = MouseInput.StandardBrush(mesh, mouseIndices[j], keys[j], samples[j], camDir[j], brushStrength, sculptingForce, mRad);
                    }
                }
                if (isChanged)
                {
                    Point3f[] verts = new Point3f[mesh.Vertices.Count];
                    // The vertex list is rebuilt with the same count and order, so face indices
                    // still point to the same vertices.
                    Parallel.For(0, mesh.Vertices.Count, i =>
                    {
                        verts[i] = mesh.Vertices[i] + smoothVecs[i] + brushVecs[i];
                    });
                    mesh.Vertices.Clear();
                    mesh.Vertices.AddVertices(verts);
                }
            }

            return mesh;
        }

        /// <summary>
        /// Moves each vertex inside the radius part of the way toward the centroid of its
        /// neighbors. connectedVertices holds up to 16 neighbor indices per vertex, with -1 marking
        /// an empty slot.
        /// </summary>
        public static Mesh LaplacianSmooth(Mesh mesh, List<int> indexes, double mRad, Point3d mousePt, int iterations, double borderDist, double sculptForce, int[,] connectedVertices)
        {
            Point3d[] polyPts = new Point3d[indexes.Count];
            Vector3d[] vecs = new Vector3d[indexes.Count];

            Parallel.For(0, indexes.Count, i =>
            {
                double dist = mousePt.DistanceTo(mesh.Vertices[indexes[i]]);
                double sFactor = mRad;
                if (dist <= sFactor)
                {
                    Point3d cenPoint = new Point3d();
                    int[] connectedVert = new int[16];
                    for (int j = 0; j < 16; j++)
                    {
                        connectedVert[j] = connectedVertices[indexes[i], j];
                    }
                    int count = 0;
                    foreach (int j in connectedVert)
                    {
                        if (j != -1)
                        {
                            count++;
                            cenPoint += mesh.Vertices[j];
                        }
                    }
                    cenPoint /= count;
                    Vector3d moveVec = cenPoint - mesh.Vertices[indexes[i]];

                    // tempStrength is clamped to at least 1, so any force of 5 or more gives full
                    // strength. For example, with a force of 2.5, tempStrength is 2. A vertex at
                    // half the radius then gets (1-0.5)/2 = 0.25 and moves 0.125 of the way to its
                    // centroid.
                    double tempStrength = 5/sculptForce;
                    if (tempStrength<1) { tempStrength = 1; };
                    double strength = ((1 - (dist / mRad)) / tempStrength);

                    vecs[i] = ((moveVec / 2) * strength);
                }
                else
                {
                    vecs[i] = new Vector3d (0,0,0);
                }
            });
            // Moves are applied in a second pass. Every centroid is therefore computed from the
            // positions before this call, not from vertices already smoothed in this step.
            Parallel.For(0, indexes.Count, i =>
            {
                mesh.Vertices[indexes[i]] += (Vector3f)vecs[i]; ;
            });
            return mesh;
        }

        /// <summary>
        /// Computes the same smoothing move as LaplacianSmooth but returns it in an array sized to
        /// the whole mesh. Slots for vertices outside indexes stay zero, so the caller can add the
        /// array directly.
        /// </summary>
        public static Vector3f[] LaplacianSmoothVector(Mesh mesh, List<int> indexes, double mRad, Point3d mousePt, int iterations, double borderDist, double sculptForce, int[,] connectedVertices)
        {
            Vector3f[] vertVecs = new Vector3f[mesh.Vertices.Count];
            Point3d[] polyPts = new Point3d[indexes.Count];
            Vector3f[] vecs = new Vector3f[indexes.Count];

            Parallel.For(0, indexes.Count, i =>
            {
                double dist = mousePt.DistanceTo(mesh.Vertices[indexes[i]]);
                double sFactor = mRad;
                if (dist <= sFactor)
                {
                    Point3d cenPoint = new Point3d();
                    int[] connectedVert = new int[16];
                    for (int j = 0; j < 16; j++)
                    {
                        connectedVert[j] = connectedVertices[indexes[i], j];
                    }
                    int count = 0;
                    foreach (int j in connectedVert)
                    {
                        if (j != -1)
                        {
                            count++;
                            cenPoint += mesh.Vertices[j];
                        }
                    }
                    cenPoint /= count;
                    Vector3f moveVec = (Point3f)cenPoint - mesh.Vertices[indexes[i]];

                    double tempStrength = 5 / sculptForce;
                    if (tempStrength < 1) { tempStrength = 1; };
                    double strength = ((1 - (dist / mRad)) / tempStrength);

                    vecs[i] = ((moveVec / 2f) * (float)strength);
                    vertVecs[indexes[i]] = vecs[i];
                }
                else
                {
                    vecs[i] = new Vector3f(0, 0, 0);
                    vertVecs[indexes[i]] = vecs[i];
                }
            });
            return vertVecs;
        }

        /// <summary>
        /// Moves vertices inside the radius along camVec with a linear falloff. Key 4 reverses the
        /// direction.
        /// </summary>
        public static Mesh StandardBrush(Mesh mesh, List<int> indexes, int key, Point3d mousePt, Vector3d camVec, double borderDist, double sculptForce, double mRad)
        {
            sculptForce = (sculptForce / 10);
            Parallel.For(0, indexes.Count, i =>
            {
                Point3d loopMeshPt = mesh.Vertices[indexes[i]];
                double dist = mousePt.DistanceTo(loopMeshPt);
                double sFactor = mRad;
                if (dist <= sFactor)
                {
                    double strength = (1 - (dist / sFactor))/6;
                    if (key == 4) { strength = strength * -1; };
                    // After the force is divided by 10, a force of 10 becomes 1. At the sample
                    // point, strength is 1/6, so the vertex moves 1/6 × 1/2.5 ≈ 0.067 units along
                    // camVec.
                    Vector3d moveVec = strength * ((camVec * sculptForce) / 2.5);
                    mesh.Vertices[indexes[i]] += (Vector3f)moveVec;
                }
            });
            return mesh;
        }

        #endregion Mouse Input and Mesh Sculpting

        #region Texture Editing

        /// <summary>
        /// Updates activeRange for vertex i from sample h. SculptVertices calls it under a lock on
        /// activeRange.
        /// </summary>
        public static void mousePainter(int i, int h, Mesh painterlymesh, float[] activeRange, List<Point3d> samples, List<int> keys, Curve[] c, double mRad)
        {
            bool EDrun = false;
             if (keys[h] == 13)
             {
                EDrun = true;
             }

            if ((keys[h] == 0) || (keys[h] == 1)||(keys[h] ==13)) //PAINT LIGHTEN OR DARKEN
            {
                if(EDrun == true)
                {
                    Point3d vertexPoint = new Point3d(painterlymesh.Vertices[i]);
                    double distV = samples[h].DistanceTo(vertexPoint);
                    double mrad = mRad;
                    // In edge mode, the brush radius only decides which vertices are affected. The
                    // amount comes from the distance to the nearest naked-edge curve, capped at
                    // the radius.
                    if (distV < mrad)
                    {
                        double cDist = double.MaxValue;
                        for (int k = 0; k < c.Length; k++)
                        {
                            Curve plcopy = c[k];

                            double t = -1;
                            plcopy.ClosestPoint(vertexPoint, out t);
                            double cdist = plcopy.PointAt(t).DistanceTo(vertexPoint);
                            if (cdist < cDist) cDist = cdist;
                        }

                        if (cDist > mrad) cDist = mrad;
                        // A vertex on an edge gets 1/8, and one a full radius or more from every
                        // edge gets 0. For key 13, the amount is added here and again below, so a
                        // vertex on an edge gains 1/4 per sample.
                        double strength = ((1 - (cDist / mrad)) / 8);
                        if (keys[h] == 13)
                        {
                                activeRange[i] += (float)strength;
                                if (h - 1 >= 0)
                                {
                                    Vector3d direction = samples[h] - samples[h - 1];
                                    direction.Unitize();
                                }
                        }
                        activeRange[i] += (float)strength;
                        if (activeRange[i] < 0) { activeRange[i] = 0; }
                        if (activeRange[i] > 1) { activeRange[i] = 1; return; }
                    }
                }
                else
                {
                    double distV = (samples[h].DistanceTo(new Point3d(painterlymesh.Vertices[i])));
                    double mrad = mRad;
                    if (distV < mrad)
                    {
                        // A linear falloff scaled by 1/8. A vertex at a quarter of the radius gets
                        // 0.75/8 = 0.09375, which key 0 adds and key 1 subtracts.
                        double strength = ((1 - (distV / mrad)) / 8);
                        if ((keys[h] == 0) && (keys[h] != 1) && (keys[h] != 11))
                        {
                            activeRange[i] += (float)strength;
                            if (h - 1 >= 0)
                            {
                                Vector3d direction = (samples[h] - samples[h - 1]);
                                direction.Unitize();
                            }
                        }
                        else if (keys[h] == 1)
                        {
                            activeRange[i] -= (float)strength;
                        }

                        if (activeRange[i] < 0) { activeRange[i] = 0; }
                        if (activeRange[i] > 1) { activeRange[i] = 1; }
                    }
                }
            }
        }

        public static void cooldown(int i, float[] activeRange)
        {
        }

        #endregion Texture Editing
    }
}
