using System;
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Rhino;
using Rhino.Geometry;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    /// <summary>Host + device half-edge list built from Rhino mesh topology and uploaded with ILGPU.</summary>
    public class PainterlyHalfEdgeList
    {
        /// <summary>GPU copy of the half-edge tuples.</summary>
        public ILGPU.Runtime.MemoryBuffer1D<PainterlyExpansion.PainterlyTypes.HalfEdgeGPU, Stride1D.Dense> deviceHalfEdge;

        /// <summary>
        /// Host array in the same order as the device buffer; every constructor and
        /// updateHalfEdgeData keep the passed array itself, the one the device copy was allocated
        /// from.
        /// </summary>
        public PainterlyExpansion.PainterlyTypes.HalfEdgeGPU[] hostHalfEdge;

        public PainterlyHalfEdgeList(Mesh source, Accelerator accelerator, bool preprocessLikePlankton = true)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (accelerator == null)
                throw new ArgumentNullException(nameof(accelerator));

            // This changes the caller's mesh in place, and all topology indices below refer to the
            // mesh after this step.
            if (preprocessLikePlankton)
            {
                source.Vertices.CombineIdentical(true, true);
                source.Vertices.CullUnused();
            }

            int numCombinedHalfEdges = source.TopologyEdges.Count;
            // Two slots per topology edge, so the index of an edge's half-edge is 2i or 2i+1.
            PainterlyExpansion.PainterlyTypes.HalfEdgeGPU[] halfEdgeList = new PainterlyExpansion.PainterlyTypes.HalfEdgeGPU[numCombinedHalfEdges * 2];

            for (int i = 0; i < numCombinedHalfEdges; i++)
            {
                IndexPair vertexIndex = source.TopologyEdges.GetTopologyVertices(i);
                int startVertex = vertexIndex.I;
                int endVertex = vertexIndex.J;

                int halfEdgeIndex01 = i * 2;
                int halfEdgeIndex02 = i * 2 + 1;

                // Faces and links start at -1, and a -1 left after both passes means none was
                // found.
                var halfEdge01 = new PainterlyExpansion.PainterlyTypes.HalfEdgeGPU(-1, -1, startVertex, -1);
                var halfEdge02 = new PainterlyExpansion.PainterlyTypes.HalfEdgeGPU(-1, -1, endVertex, -1);

                int[] connectedFaces = source.TopologyEdges.GetConnectedFaces(i, out var _);

                if (connectedFaces != null && connectedFaces.Length > 0)
                {
                    // The first face takes the half-edge whose direction appears in its winding;
                    // for example, with face topology vertices 4,5,6 and an edge from 5 to 6, the
                    // step 5 to 6 matches, so slot 2i gets that face. If a second face exists it
                    // goes to the other slot, a naked edge leaves that slot at -1, and any faces
                    // past the second are ignored.
                    if (FaceUsesDirectedTopoEdge(source, connectedFaces[0], startVertex, endVertex))
                    {
                        halfEdge01.AdjacentFace = connectedFaces[0];
                        halfEdge02.AdjacentFace = (connectedFaces.Length > 1) ? connectedFaces[1] : -1;
                    }
                    else
                    {
                        halfEdge02.AdjacentFace = connectedFaces[0];
                        halfEdge01.AdjacentFace = (connectedFaces.Length > 1) ? connectedFaces[1] : -1;
                    }
                }

                halfEdgeList[halfEdgeIndex01] = halfEdge01;
                halfEdgeList[halfEdgeIndex02] = halfEdge02;
            }

            // The two calls swap roles, so each half-edge gets its next link once as hThis and its
            // previous link once as hPair.
            for (int i = 0; i < numCombinedHalfEdges; i++)
            {
                int index1 = i * 2;
                int index2 = i * 2 + 1;

                WireNextPrevAtEndVertex(source, ref halfEdgeList[index1], ref halfEdgeList[index2]);
                WireNextPrevAtEndVertex(source, ref halfEdgeList[index2], ref halfEdgeList[index1]);
            }

            hostHalfEdge = halfEdgeList;
            deviceHalfEdge = accelerator.Allocate1D(hostHalfEdge);
        }

        /// <summary>
        /// True when the face's cycle A, B, C (and D for quads) back to A, mapped to topology
        /// vertices, contains the step from topoFrom to topoTo.
        /// </summary>
        private static bool FaceUsesDirectedTopoEdge(Mesh m, int faceIndex, int topoFrom, int topoTo)
        {
            MeshFace f = m.Faces[faceIndex];
            int n = f.IsQuad ? 4 : 3;
            int va = m.TopologyVertices.TopologyVertexIndex(f.A);
            int vb = m.TopologyVertices.TopologyVertexIndex(f.B);
            int vc = m.TopologyVertices.TopologyVertexIndex(f.C);
            if (n == 3)
            {
                if (va == topoFrom && vb == topoTo)
                    return true;
                if (vb == topoFrom && vc == topoTo)
                    return true;
                if (vc == topoFrom && va == topoTo)
                    return true;
            }
            else
            {
                int vd = m.TopologyVertices.TopologyVertexIndex(f.D);
                if (va == topoFrom && vb == topoTo)
                    return true;
                if (vb == topoFrom && vc == topoTo)
                    return true;
                if (vc == topoFrom && vd == topoTo)
                    return true;
                if (vd == topoFrom && va == topoTo)
                    return true;
            }

            return false;
        }

        private static void WireNextPrevAtEndVertex(Mesh m, ref PainterlyExpansion.PainterlyTypes.HalfEdgeGPU hThis, ref PainterlyExpansion.PainterlyTypes.HalfEdgeGPU hPair)
        {
            // hThis ends where its pair starts, so v0 is the vertex where the links are made.
            int v0 = hPair.StartVertex;
            int startThis = hThis.StartVertex;

            // Sorted neighbours give the ring order around v0; with no neighbours, both links stay
            // -1.
            int[] ringVerts = m.TopologyVertices.ConnectedTopologyVertices(v0, true);
            if (ringVerts == null || ringVerts.Length == 0)
            {
                hThis.NextHalfEdge = -1;
                hPair.PrevHalfEdge = -1;
                return;
            }

            int idx = -1;
            for (int k = 0; k < ringVerts.Length; k++)
            {
                if (ringVerts[k] == startThis)
                {
                    idx = k;
                    break;
                }
            }

            if (idx < 0)
            {
                hThis.NextHalfEdge = -1;
                hPair.PrevHalfEdge = -1;
                return;
            }

            // Neighbours wrap around the ring; for a ring of 3, 7, 9 with startThis 7, prevNb is 3
            // and nextNb is 9, and at index 0 the previous neighbour is the last one.
            int prevNb = ringVerts[(idx - 1 + ringVerts.Length) % ringVerts.Length];
            int nextNb = ringVerts[(idx + 1) % ringVerts.Length];

            int edgePrev = m.TopologyEdges.GetEdgeIndex(v0, prevNb);
            int edgeNext = m.TopologyEdges.GetEdgeIndex(v0, nextNb);

            if (edgePrev >= 0)
            {
                IndexPair ti = m.TopologyEdges.GetTopologyVertices(edgePrev);
                hThis.NextHalfEdge = (ti.I == v0) ? (edgePrev * 2) : (edgePrev * 2 + 1);
            }
            else
            {
                hThis.NextHalfEdge = -1;
            }

            if (edgeNext >= 0)
            {
                IndexPair tj = m.TopologyEdges.GetTopologyVertices(edgeNext);
                hPair.PrevHalfEdge = (tj.J == v0) ? (edgeNext * 2) : (edgeNext * 2 + 1);
            }
            else
            {
                hPair.PrevHalfEdge = -1;
            }
        }

        /// <summary>
        /// Uses the array as given, with no null checks and no face or link computation.
        /// </summary>
        public PainterlyHalfEdgeList(PainterlyExpansion.PainterlyTypes.HalfEdgeGPU[] halfEdges, Accelerator accelerator)
        {
            hostHalfEdge = halfEdges;
            deviceHalfEdge = accelerator.Allocate1D(halfEdges);
        }

        /// <summary>Reallocate the half-edge GPU buffer from explicit half-edge arrays.</summary>
        public void updateHalfEdgeData(PainterlyExpansion.PainterlyTypes.HalfEdgeGPU[] halfEdges, Accelerator accelerator)
        {
            // The old device buffer is released before its replacement is allocated.
            deviceHalfEdge.Dispose();
            deviceHalfEdge = accelerator.Allocate1D(halfEdges);
            hostHalfEdge = halfEdges;
        }

        public void Dispose()
        {
            // Only the device buffer is released; hostHalfEdge keeps its array.
            deviceHalfEdge.Dispose();
        }
    }
}
