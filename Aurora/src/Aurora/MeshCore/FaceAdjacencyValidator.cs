/*
 * Checks a FaceAdjacencyMesh's per-face adjacency and its frontier edge list against each other
 * and gathers the problems in a FaceAdjacencyValidationReport. Validate indexes the frontier
 * records by a packed (face, edge slot) key, then walks all three edge slots of every face. A
 * negative neighbor is a boundary edge that needs a frontier record; a non-negative one must be in
 * range, store a slot from 0 to 2, and be pointed back at by that neighbor. A final pass flags
 * frontier records that no boundary slot matched.
 */
using System;
using System.Collections.Generic;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyValidationReport
    {
        public bool IsValid { get; internal set; }
        public int FaceCount { get; internal set; }
        public int VertexCount { get; internal set; }
        /// <summary>
        /// Counted for information; boundary edges alone never make the mesh invalid.
        /// </summary>
        public int BoundaryEdgeCount { get; internal set; }
        public int FrontierEdgeCount { get; internal set; }
        public int SymmetryErrorCount { get; internal set; }
        public int OutOfRangeNeighborCount { get; internal set; }
        public int InvalidAdjacentEdgeSlotCount { get; internal set; }
        public int FrontierMismatchCount { get; internal set; }
        public List<string> Messages { get; private set; }

        public FaceAdjacencyValidationReport()
        {
            Messages = new List<string>();
        }
    }

    public static class FaceAdjacencyValidator
    {
        public static FaceAdjacencyValidationReport Validate(FaceAdjacencyMesh mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));

            var report = new FaceAdjacencyValidationReport();
            report.FaceCount = mesh.FaceCount;
            report.VertexCount = mesh.VertexCount;

            // Marks which frontier records a boundary slot has matched; a negative
            // FrontierEdgeCount gives an empty array.
            var frontierFound = new bool[Math.Max(mesh.FrontierEdgeCount, 0)];
            var frontierLookup = new Dictionary<int, int>();

            for (int i = 0; i < mesh.FrontierEdgeCount; i++)
            {
                FrontierEdge fEdge = mesh.HostFrontierEdges[i];
                int key = PackFrontierKey(fEdge.FaceIndex, fEdge.EdgeSlot);
                // If two records share a face and slot, the later index overwrites the earlier, so
                // the earlier one is never marked found and the final pass reports it.
                frontierLookup[key] = i;
            }

            for (int fi = 0; fi < mesh.FaceCount; fi++)
            {
                GPUFace face = mesh.HostFaces[fi];

                for (int slot = 0; slot < 3; slot++)
                {
                    int adjacentFace = face.GetAdjacentFace(slot);

                    if (adjacentFace < 0)
                    {
                        report.BoundaryEdgeCount++;

                        int key = PackFrontierKey(fi, slot);
                        int frontierIndex;
                        if (!frontierLookup.TryGetValue(key, out frontierIndex))
                        {
                            report.FrontierMismatchCount++;
                            report.Messages.Add(string.Format("Boundary edge missing frontier record: face {0}, edge {1}.", fi, slot));
                        }
                        else if (frontierIndex >= 0 && frontierIndex < frontierFound.Length)
                        {
                            frontierFound[frontierIndex] = true;
                        }

                        continue;
                    }

                    // Indices at or above FaceCount cannot be read from HostFaces, so the slot is
                    // reported and skipped before any lookup.
                    if (adjacentFace >= mesh.FaceCount)
                    {
                        report.OutOfRangeNeighborCount++;
                        report.Messages.Add(string.Format("Face {0} edge {1} references out-of-range neighbor {2}.", fi, slot, adjacentFace));
                        continue;
                    }

                    byte adjacentSlot = face.GetAdjacentEdgeSlot(slot);
                    if (adjacentSlot > 2)
                    {
                        report.InvalidAdjacentEdgeSlotCount++;
                        report.Messages.Add(string.Format("Face {0} edge {1} stores invalid adjacent edge slot {2}.", fi, slot, adjacentSlot));
                        continue;
                    }

                    GPUFace other = mesh.HostFaces[adjacentFace];
                    // Only the neighbor's face index is compared with fi; the edge slot that the
                    // neighbor stores in return is not checked against slot.
                    int backRef = other.GetAdjacentFace(adjacentSlot);
                    if (backRef != fi)
                    {
                        report.SymmetryErrorCount++;
                        report.Messages.Add(string.Format(
                            "Adjacency mismatch: face {0} edge {1} -> face {2} edge {3}, but back-reference is {4}.",
                            fi, slot, adjacentFace, adjacentSlot, backRef));
                    }
                }
            }

            // Unmatched frontier records also raise FrontierMismatchCount, so one counter covers
            // both missing and orphaned records.
            for (int i = 0; i < frontierFound.Length; i++)
            {
                if (!frontierFound[i])
                {
                    report.FrontierMismatchCount++;
                    FrontierEdge fEdge = mesh.HostFrontierEdges[i];
                    report.Messages.Add(string.Format("Frontier edge does not correspond to a boundary slot: face {0}, edge {1}.", fEdge.FaceIndex, fEdge.EdgeSlot));
                }
            }

            report.FrontierEdgeCount = mesh.FrontierEdgeCount;
            report.IsValid =
                report.SymmetryErrorCount == 0 &&
                report.OutOfRangeNeighborCount == 0 &&
                report.InvalidAdjacentEdgeSlotCount == 0 &&
                report.FrontierMismatchCount == 0;

            if (report.IsValid)
                report.Messages.Add("FaceAdjacencyMesh validation passed.");

            return report;
        }

        /// <summary>
        /// Keeps the edge slot in the low two bits and the face index above them: face 5, slot 2
        /// packs to 22.
        /// </summary>
        private static int PackFrontierKey(int faceIndex, int edgeSlot)
        {
            return ((faceIndex << 2) | (edgeSlot & 3));
        }
    }
}
