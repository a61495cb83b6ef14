/*
 * Compares a FaceAdjacencyMesh with a legacy PainterlyMesh without changing either. It checks
 * face, vertex and boundary-vertex counts and the angles between matching face and vertex normals.
 * Compare checks its inputs and recomputes FAM face normals from vertex positions. It averages
 * those into vertex normals, then measures both against the legacy normal arrays index by index.
 * Success requires equal counts and at least one compared normal of each kind.
 */
using System;
using System.Collections.Generic;
using PainterlyExpansion.PainterlyTypes;
using PainterlyMesh = Aurora.PainterlyTypes.PainterlyMesh;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Angles are in degrees, and each sample count gives how many index pairs were compared for
    /// that kind of normal.
    /// </summary>
    public sealed class FaceAdjacencyReadOnlyParityReport
    {
        public bool Success { get; internal set; }
        public bool FaceCountParity { get; internal set; }
        public bool VertexCountParity { get; internal set; }
        public int FaceCountLegacy { get; internal set; }
        public int FaceCountFAM { get; internal set; }
        public int VertexCountLegacy { get; internal set; }
        public int VertexCountFAM { get; internal set; }
        public int BoundaryVertsLegacy { get; internal set; }
        public int BoundaryVertsFAM { get; internal set; }
        public int FaceNormalSampleCount { get; internal set; }
        public int VertexNormalSampleCount { get; internal set; }

        public double AvgFaceNormalAngleDeg { get; internal set; }
        public double MaxFaceNormalAngleDeg { get; internal set; }
        public double AvgVertexNormalAngleDeg { get; internal set; }
        public double MaxVertexNormalAngleDeg { get; internal set; }

        /// <summary>
        /// As a readonly field the list reference cannot be replaced, but its contents can change.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
    }

    public static class FaceAdjacencyReadOnlyParity
    {
        /// <summary>
        /// Each missing input returns at once with Success left false, no counts filled in and one
        /// message naming the gap.
        /// </summary>
        public static FaceAdjacencyReadOnlyParityReport Compare(
            FaceAdjacencyMesh famMesh,
            PainterlyMesh legacyMesh)
        {
            var report = new FaceAdjacencyReadOnlyParityReport();

            if (famMesh == null)
            {
                report.Messages.Add("FaceAdjacencyMesh is null.");
                return report;
            }

            if (legacyMesh == null)
            {
                report.Messages.Add("Legacy PainterlyMesh is null.");
                return report;
            }

            if (famMesh.HostFaces == null || famMesh.HostVertices == null)
            {
                report.Messages.Add("FaceAdjacencyMesh host buffers are null.");
                return report;
            }

            if (legacyMesh.FaceNormals == null || legacyMesh.FaceNormals.hostFaceNormals == null)
            {
                report.Messages.Add("Legacy face normals are unavailable.");
                return report;
            }

            if (legacyMesh.Normals == null || legacyMesh.Normals.hostVertexNormals == null)
            {
                report.Messages.Add("Legacy vertex normals are unavailable.");
                return report;
            }

            // FAM normals are always recomputed from positions, using only the first FaceCount
            // faces.
            var famFaceNormals = ComputeFaceNormals(
                famMesh.HostVertices,
                famMesh.HostFaces,
                famMesh.FaceCount);

            var famVertexNormals = ComputeVertexNormals(
                famMesh.HostFaces,
                famMesh.FaceCount,
                famMesh.VertexCount,
                famFaceNormals);

            report.FaceCountLegacy = legacyMesh.FaceCount;
            report.FaceCountFAM = famMesh.FaceCount;
            report.VertexCountLegacy = legacyMesh.VertexCount;
            report.VertexCountFAM = famMesh.VertexCount;

            report.FaceCountParity = report.FaceCountLegacy == report.FaceCountFAM;
            report.VertexCountParity = report.VertexCountLegacy == report.VertexCountFAM;

            // Boundary counts are reported, but a mismatch only adds a message and does not affect
            // Success.
            report.BoundaryVertsLegacy = CountLegacyBoundaryVertices(legacyMesh.Vertices?.hostNakedVertices);
            report.BoundaryVertsFAM = CountFamBoundaryVertices(famMesh.HostVertices);

            // Normals are paired by index, so the comparison is meaningful only if both meshes
            // order faces and vertices alike.
            CompareNormalSets(
                famFaceNormals,
                legacyMesh.FaceNormals.hostFaceNormals,
                out int faceSampleCount,
                out double avgFaceAngle,
                out double maxFaceAngle);

            report.FaceNormalSampleCount = faceSampleCount;
            report.AvgFaceNormalAngleDeg = avgFaceAngle;
            report.MaxFaceNormalAngleDeg = maxFaceAngle;

            CompareNormalSets(
                famVertexNormals,
                legacyMesh.Normals.hostVertexNormals,
                out int vertexSampleCount,
                out double avgVertexAngle,
                out double maxVertexAngle);

            report.VertexNormalSampleCount = vertexSampleCount;
            report.AvgVertexNormalAngleDeg = avgVertexAngle;
            report.MaxVertexNormalAngleDeg = maxVertexAngle;

            // Count parity alone is not enough; if either comparison had no samples, for example a
            // legacy array of length 0, the report fails.
            report.Success =
                report.FaceCountParity &&
                report.VertexCountParity &&
                faceSampleCount > 0 &&
                vertexSampleCount > 0;

            if (!report.FaceCountParity)
                report.Messages.Add($"Face count mismatch (Legacy={report.FaceCountLegacy}, FAM={report.FaceCountFAM}).");

            if (!report.VertexCountParity)
                report.Messages.Add($"Vertex count mismatch (Legacy={report.VertexCountLegacy}, FAM={report.VertexCountFAM}).");

            if (report.BoundaryVertsLegacy != report.BoundaryVertsFAM)
                report.Messages.Add($"Boundary vertex mismatch (Legacy={report.BoundaryVertsLegacy}, FAM={report.BoundaryVertsFAM}).");

            if (report.Success)
                report.Messages.Add("FaceAdjacencyMesh read-only parity completed.");

            return report;
        }

        /// <summary>
        /// Uses the cross product (b - a) x (c - a), so reversing a triangle's winding flips its
        /// normal; a zero-area triangle falls back to +Z.
        /// </summary>
        private static Vector3[] ComputeFaceNormals(
            GPUVertex[] vertices,
            GPUFace[] faces,
            int faceCount)
        {
            var result = new Vector3[faceCount];

            for (int i = 0; i < faceCount; i++)
            {
                var face = faces[i];
                var a = vertices[face.GetVertex(0)].Position;
                var b = vertices[face.GetVertex(1)].Position;
                var c = vertices[face.GetVertex(2)].Position;

                var ab = b - a;
                var ac = c - a;
                var cross = Vector3.Cross(ab, ac);

                result[i] = SafeNormalize(cross, new Vector3(0f, 0f, 1f));
            }

            return result;
        }

        /// <summary>
        /// Each vertex gets the unweighted mean of its incident face normals, renormalized;
        /// dividing by the count only scales the sum. Faces with normals (0,0,1) and (1,0,0) give
        /// (0.5,0,0.5), which normalizes to about (0.707,0,0.707). Vertices used by no face get +Z,
        /// and face vertex indices must be below vertexCount.
        /// </summary>
        private static Vector3[] ComputeVertexNormals(
            GPUFace[] faces,
            int faceCount,
            int vertexCount,
            Vector3[] faceNormals)
        {
            var accum = new Vector3[vertexCount];
            var counts = new int[vertexCount];

            for (int i = 0; i < faceCount; i++)
            {
                var face = faces[i];
                var n = faceNormals[i];

                int v0 = face.GetVertex(0);
                int v1 = face.GetVertex(1);
                int v2 = face.GetVertex(2);

                accum[v0] = accum[v0] + n;
                counts[v0]++;

                accum[v1] = accum[v1] + n;
                counts[v1]++;

                accum[v2] = accum[v2] + n;
                counts[v2]++;
            }

            var result = new Vector3[vertexCount];
            for (int i = 0; i < vertexCount; i++)
            {
                result[i] = counts[i] > 0
                    ? SafeNormalize(accum[i] / counts[i], new Vector3(0f, 0f, 1f))
                    : new Vector3(0f, 0f, 1f);
            }

            return result;
        }

        private static void CompareNormalSets(
            Vector3[] famNormals,
            Vector3[] legacyNormals,
            out int sampleCount,
            out double avgAngleDeg,
            out double maxAngleDeg)
        {
            sampleCount = 0;
            avgAngleDeg = 0.0;
            maxAngleDeg = 0.0;

            if (famNormals == null || legacyNormals == null)
                return;

            // Only the shorter array's length is compared, so extra entries on either side are
            // ignored.
            int n = Math.Min(famNormals.Length, legacyNormals.Length);
            if (n <= 0)
                return;

            double sum = 0.0;
            double max = 0.0;
            int valid = 0;

            for (int i = 0; i < n; i++)
            {
                // Both sides are renormalized so that the dot product is a cosine even when a
                // stored normal is not unit length.
                var a = SafeNormalize(famNormals[i], new Vector3(0f, 0f, 1f));
                var b = SafeNormalize(legacyNormals[i], new Vector3(0f, 0f, 1f));

                float dot = Vector3.Dot(a, b);
                // Rounding can push the dot slightly past ±1, where Acos returns NaN; clamping
                // avoids that. A dot of 0.5 gives 60 degrees, and -1 gives 180.
                dot = Math.Max(-1f, Math.Min(1f, dot));

                double angleDeg = Math.Acos(dot) * 180.0 / Math.PI;
                sum += angleDeg;
                if (angleDeg > max)
                    max = angleDeg;

                valid++;
            }

            sampleCount = valid;
            avgAngleDeg = valid > 0 ? sum / valid : 0.0;
            maxAngleDeg = max;
        }

        /// <summary>
        /// A flag of 0 counts as boundary, the same reading the one-ring prep uses.
        /// </summary>
        private static int CountLegacyBoundaryVertices(int[] legacyNakedFlags)
        {
            if (legacyNakedFlags == null)
                return 0;

            int count = 0;
            for (int i = 0; i < legacyNakedFlags.Length; i++)
            {
                if (legacyNakedFlags[i] == 0)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// Scans every element of the array, not only the first VertexCount, testing the
        /// BoundaryTouching bit.
        /// </summary>
        private static int CountFamBoundaryVertices(GPUVertex[] famVertices)
        {
            if (famVertices == null)
                return 0;

            int count = 0;
            for (int i = 0; i < famVertices.Length; i++)
            {
                if ((famVertices[i].Flags & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0)
                    count++;
            }

            return count;
        }

        /// <summary>
        /// A zero, NaN or infinite length returns the fallback instead of dividing; anything else
        /// is scaled to unit length.
        /// </summary>
        private static Vector3 SafeNormalize(Vector3 value, Vector3 fallback)
        {
            float m = Vector3.Magnitude(value);
            if (m <= 1e-12f || float.IsNaN(m) || float.IsInfinity(m))
                return fallback;

            return value / m;
        }
    }
}
