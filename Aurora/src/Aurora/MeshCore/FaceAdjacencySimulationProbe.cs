/*
 * Samples a spread of vertex indices that exist in both a FaceAdjacencyRuntime and a legacy
 * PainterlyMesh. For each one it compares the neighbor count, the boundary flag and the uniform
 * Laplacian delta (mean of neighbor positions minus the vertex position) from both sources.
 * ProbeVertexLaplacianParity picks the indices with BuildSampleList and gathers the runtime's
 * neighbors for just those indices in one pass over live faces (BuildSampleNeighborSets). It reads
 * legacy neighbors from the fixed-depth ConnectedVertices table and feeds both sides into the two
 * delta helpers. Per-sample results become sums and maxima, then the averages, tolerance flags and
 * messages of the report; neither mesh is written.
 */
using System;
using System.Collections.Generic;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Compares FaceAdjacency's implicit-triangle Laplacian math against
    /// the legacy mesh's explicit ConnectedVertices topology on a small sample.
    ///
    /// This is intentionally bounded and diagnostic-only:
    /// - it does NOT contract vertices
    /// - it does NOT change the active vertex mutation path
    /// - it only answers whether the new implicit-triangle formulation
    ///   matches the old explicit-topology behavior on representative vertices
    /// </summary>
    public sealed class FaceAdjacencySimulationProbeReport
    {
        public bool Success { get; internal set; }
        public int RequestedSamples { get; internal set; }
        public int SampledVertices { get; internal set; }
        public int BoundarySamples { get; internal set; }
        /// <summary>
        /// Samples not skipped for legacy saturation; the count-parity tally and the magnitude and
        /// delta-difference averages are all taken over this many samples.
        /// </summary>
        public int EffectiveSamples { get; internal set; }
        /// <summary>
        /// Samples whose legacy Count reached the ConnectedVertices slot depth; they still take
        /// part in the boundary check but are left out of every count and delta statistic.
        /// </summary>
        public int SaturatedLegacySamples { get; internal set; }
        public int CountParityMatches { get; internal set; }
        public int MaxNeighborCountDelta { get; internal set; }
        public bool BoundaryParity { get; internal set; }
        public double AvgLegacyDeltaMagnitude { get; internal set; }
        public double AvgFamDeltaMagnitude { get; internal set; }
        public double AvgDeltaDifference { get; internal set; }
        public double MaxDeltaDifference { get; internal set; }
        /// <summary>
        /// Averaged only over samples where both deltas are longer than 1e-7, so its denominator
        /// can be smaller than EffectiveSamples.
        /// </summary>
        public double AvgDirectionAngleDegrees { get; internal set; }
        public double MaxDirectionAngleDegrees { get; internal set; }
        public bool DeltaParity { get; internal set; }
        public bool BehaviorParityReady { get; internal set; }
        public List<string> Messages { get; } = new List<string>();
    }

    public static class FaceAdjacencySimulationProbe
    {
        /// <summary>
        /// Throws on null inputs or a missing legacy vertex buffer or topology table; past that
        /// point Success is set and disagreements are reported through the parity flags and
        /// Messages, not by exceptions.
        /// </summary>
        public static FaceAdjacencySimulationProbeReport ProbeVertexLaplacianParity(
            FaceAdjacencyRuntime famRuntime,
            PainterlyTypes.PainterlyMesh legacyRuntime,
            int requestedSamples)
        {
            if (famRuntime == null) throw new ArgumentNullException(nameof(famRuntime));
            if (legacyRuntime == null) throw new ArgumentNullException(nameof(legacyRuntime));
            if (legacyRuntime.Vertices?.hostVertices == null)
                throw new ArgumentException("Legacy runtime vertex buffer is unavailable.", nameof(legacyRuntime));
            if (legacyRuntime.Vertices?.hostVertexTopology.Count == null ||
                legacyRuntime.Vertices.hostVertexTopology.ConnectedVertices == null)
                throw new ArgumentException("Legacy runtime connected-vertex topology is unavailable.", nameof(legacyRuntime));

            // Only indices below both the runtime's VertexWritePtr and the legacy vertex array
            // length are sampled, so the two sources are compared index for index.
            int vertexCount = Math.Min(famRuntime.VertexWritePtr, legacyRuntime.Vertices.hostVertices.Length);
            var report = new FaceAdjacencySimulationProbeReport
            {
                Success = true,
                RequestedSamples = Math.Max(0, requestedSamples)
            };

            // With nothing to compare, every parity flag is set true and the report reads as
            // ready, with SampledVertices left at zero.
            if (vertexCount <= 0 || requestedSamples <= 0)
            {
                report.Messages.Add("Skipped simulation behavior probe because no vertices or no samples were available.");
                report.BoundaryParity = true;
                report.DeltaParity = true;
                report.BehaviorParityReady = true;
                return report;
            }

            int[] sampledVertexIndices = BuildSampleList(vertexCount, requestedSamples);
            report.SampledVertices = sampledVertexIndices.Length;
            if (sampledVertexIndices.Length == 0)
            {
                report.Messages.Add("Skipped simulation behavior probe because sampling produced zero vertices.");
                report.BoundaryParity = true;
                report.DeltaParity = true;
                report.BehaviorParityReady = true;
                return report;
            }

            // Maps each sampled vertex index to its slot in sampledVertexIndices so the face pass
            // finds a sample's set in constant time; sampled indices strictly increase, so no key
            // repeats.
            var sampleLookup = new Dictionary<int, int>(sampledVertexIndices.Length);
            for (int i = 0; i < sampledVertexIndices.Length; i++)
                sampleLookup[sampledVertexIndices[i]] = i;

            // One set per sample, filled by BuildSampleNeighborSets; the set merges a neighbor
            // reached through more than one face.
            var famNeighbors = new HashSet<int>[sampledVertexIndices.Length];
            for (int i = 0; i < famNeighbors.Length; i++)
                famNeighbors[i] = new HashSet<int>();
            BuildSampleNeighborSets(famRuntime, sampleLookup, famNeighbors);

            double sumLegacyMag = 0.0;
            double sumFamMag = 0.0;
            double sumDeltaDiff = 0.0;
            double sumAngle = 0.0;
            double maxDeltaDiff = 0.0;
            double maxAngle = 0.0;
            int angleSamples = 0;
            int effectiveSamples = 0;
            bool boundaryParity = true;

            int[,] connectedVertices = legacyRuntime.Vertices.hostVertexTopology.ConnectedVertices;
            int[] counts = legacyRuntime.Vertices.hostVertexTopology.Count;
            // The second dimension of ConnectedVertices is the fixed number of neighbor slots
            // stored per legacy vertex.
            int maxDepth = connectedVertices.GetLength(1);
            int[] nakedFlags = legacyRuntime.Vertices.hostNakedVertices;
            Vector3[] positions = legacyRuntime.Vertices.hostVertices;

            for (int si = 0; si < sampledVertexIndices.Length; si++)
            {
                int vertexIndex = sampledVertexIndices[si];
                HashSet<int> fam = famNeighbors[si];
                int famCount = fam.Count;

                // An index past the legacy Count array reads as zero neighbors.
                int rawLegacyCount = 0;
                if (vertexIndex >= 0 && vertexIndex < counts.Length)
                    rawLegacyCount = counts[vertexIndex];

                // Clamped so the legacy Laplacian never reads past the row's slot count.
                int legacyCount = Math.Min(rawLegacyCount, maxDepth);

                // The legacy side counts a vertex as boundary when hostNakedVertices exists,
                // covers the index and holds zero there; the runtime side tests its
                // BoundaryTouching flag bit.
                bool hostBoundary = nakedFlags != null &&
                                    vertexIndex >= 0 &&
                                    vertexIndex < nakedFlags.Length &&
                                    nakedFlags[vertexIndex] == 0;

                bool famBoundary = vertexIndex >= 0 &&
                                   vertexIndex < famRuntime.VertexFlags.Length &&
                                   (famRuntime.VertexFlags[vertexIndex] & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0;

                // The boundary tally and parity check run before the saturation skip, so saturated
                // vertices still count toward BoundaryParity.
                if (hostBoundary) report.BoundarySamples++;
                if (hostBoundary != famBoundary) boundaryParity = false;

                // A Count at or above the slot depth means the legacy row may not hold every
                // neighbor, so its count and delta are not compared.
                if (rawLegacyCount >= maxDepth)
                {
                    report.SaturatedLegacySamples++;
                    continue;
                }

                effectiveSamples++;

                if (famCount == legacyCount) report.CountParityMatches++;

                int countDelta = Math.Abs(famCount - legacyCount);
                if (countDelta > report.MaxNeighborCountDelta)
                    report.MaxNeighborCountDelta = countDelta;

                // Each delta uses its own source's positions (legacy hostVertices versus runtime
                // VertexPositions), so a difference can come from positions as well as from
                // topology.
                Vector3 legacyDelta = ComputeLegacyLaplacianDelta(vertexIndex, positions, connectedVertices, legacyCount);
                Vector3 famDelta = ComputeFamLaplacianDelta(vertexIndex, famRuntime.VertexPositions, fam);

                double legacyMag = Vector3.Magnitude(legacyDelta);
                double famMag = Vector3.Magnitude(famDelta);
                double deltaDiff = Vector3.Distance(legacyDelta, famDelta);

                sumLegacyMag += legacyMag;
                sumFamMag += famMag;
                sumDeltaDiff += deltaDiff;
                if (deltaDiff > maxDeltaDiff) maxDeltaDiff = deltaDiff;

                // Direction is undefined for a near-zero delta, so the angle is measured only when
                // both lengths exceed 1e-7.
                if (legacyMag > 1e-7 && famMag > 1e-7)
                {
                    // Cosine of the angle between the two deltas, clamped to [-1, 1] because
                    // rounding can push it just outside the domain of Math.Acos, which would then
                    // return NaN.
                    double dot = Vector3.Dot(legacyDelta, famDelta) / (legacyMag * famMag);
                    if (dot > 1.0) dot = 1.0;
                    if (dot < -1.0) dot = -1.0;
                    // The factor turns Math.Acos's radian result into the degree units of the
                    // report fields: matching directions give 0, opposite ones 180.
                    double angle = Math.Acos(dot) * 57.29577951308232;

                    sumAngle += angle;
                    angleSamples++;
                    if (angle > maxAngle) maxAngle = angle;
                }
            }

            report.EffectiveSamples = effectiveSamples;
            report.BoundaryParity = boundaryParity;
            report.AvgLegacyDeltaMagnitude = effectiveSamples > 0 ? sumLegacyMag / effectiveSamples : 0.0;
            report.AvgFamDeltaMagnitude = effectiveSamples > 0 ? sumFamMag / effectiveSamples : 0.0;
            report.AvgDeltaDifference = effectiveSamples > 0 ? sumDeltaDiff / effectiveSamples : 0.0;
            report.MaxDeltaDifference = maxDeltaDiff;
            report.AvgDirectionAngleDegrees = angleSamples > 0 ? sumAngle / angleSamples : 0.0;
            report.MaxDirectionAngleDegrees = maxAngle;

            // Needs exact neighbor-count agreement, a largest delta gap of at most 0.0005 and a
            // largest angle of at most 1 degree; with zero effective samples these maxima stay 0,
            // so it holds trivially.
            report.DeltaParity =
                report.MaxNeighborCountDelta == 0 &&
                report.MaxDeltaDifference <= 0.0005 &&
                report.MaxDirectionAngleDegrees <= 1.0;

            // Requiring at least one effective sample stops a run in which every sample was
            // saturated from reading as ready.
            report.BehaviorParityReady =
                report.Success &&
                report.EffectiveSamples > 0 &&
                report.BoundaryParity &&
                report.DeltaParity;

            if (report.SaturatedLegacySamples > 0)
                report.Messages.Add("Skipped " + report.SaturatedLegacySamples +
                                    " sampled vertices because legacy connected-vertex topology saturated its storage depth.");

            if (!report.BoundaryParity)
                report.Messages.Add("Boundary flag parity mismatch detected in sampled vertices.");

            if (report.MaxNeighborCountDelta != 0)
                report.Messages.Add("Neighbor count mismatch detected between legacy topology and FaceAdjacency runtime.");

            if (!report.DeltaParity)
                report.Messages.Add("Laplacian delta parity exceeded tolerance for the sampled vertices.");

            return report;
        }

        /// <summary>
        /// Picks indices from 0 with step vertexCount / sampleCount (integer division), capping the
        /// request at vertexCount; for 10 vertices and 3 samples the step is 3 and the result is 0,
        /// 3, 6. The caller passes positive vertexCount and requestedSamples.
        /// </summary>
        private static int[] BuildSampleList(int vertexCount, int requestedSamples)
        {
            int sampleCount = Math.Max(1, Math.Min(vertexCount, requestedSamples));
            int stride = Math.Max(1, vertexCount / sampleCount);

            var samples = new List<int>(sampleCount);
            for (int vi = 0; vi < vertexCount && samples.Count < sampleCount; vi += stride)
                samples.Add(vi);

            // If the stepped pass ends short of the last vertex and sampleCount still has room,
            // the last index is appended.
            if (samples.Count == 0 || samples[samples.Count - 1] != vertexCount - 1)
            {
                int lastVertex = vertexCount - 1;
                if (lastVertex >= 0 && !samples.Contains(lastVertex) && samples.Count < sampleCount)
                    samples.Add(lastVertex);
            }

            return samples.ToArray();
        }

        /// <summary>
        /// Walks each face below min(FaceWritePtr, FaceCount) once. For each corner that is a
        /// sampled vertex, it adds the face's other two corners to that sample's set, so a vertex
        /// gets its ring of neighbors with shared corners merged.
        /// </summary>
        private static void BuildSampleNeighborSets(
            FaceAdjacencyRuntime runtime,
            Dictionary<int, int> sampleLookup,
            HashSet<int>[] famNeighbors)
        {
            int faceCount = Math.Max(0, Math.Min(runtime.FaceWritePtr, runtime.FaceCount));

            for (int fi = 0; fi < faceCount; fi++)
            {
                // Faces flagged Dead are skipped, so they add no neighbors.
                if ((runtime.FaceFlags[fi] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
                    continue;

                int a = runtime.FaceVertexA[fi];
                int b = runtime.FaceVertexB[fi];
                int c = runtime.FaceVertexC[fi];

                if (sampleLookup.TryGetValue(a, out int ai))
                {
                    famNeighbors[ai].Add(b);
                    famNeighbors[ai].Add(c);
                }

                if (sampleLookup.TryGetValue(b, out int bi))
                {
                    famNeighbors[bi].Add(a);
                    famNeighbors[bi].Add(c);
                }

                if (sampleLookup.TryGetValue(c, out int ci))
                {
                    famNeighbors[ci].Add(a);
                    famNeighbors[ci].Add(b);
                }
            }
        }

        /// <summary>
        /// Uniform Laplacian over the first count slots of the vertex's ConnectedVertices row. A
        /// vertex at (0,0,0) with neighbors (1,0,0) and (0,1,0) has mean (0.5,0.5,0), which is also
        /// the delta. Out-of-range entries are skipped and left out of the divisor, and no usable
        /// neighbor gives the zero vector.
        /// </summary>
        private static Vector3 ComputeLegacyLaplacianDelta(int vertexIndex, Vector3[] positions, int[,] connectedVertices, int count)
        {
            if (positions == null || vertexIndex < 0 || vertexIndex >= positions.Length || count <= 0)
                return new Vector3(0f, 0f, 0f);

            var avg = new Vector3(0f, 0f, 0f);
            int used = 0;

            for (int i = 0; i < count && i < connectedVertices.GetLength(1); i++)
            {
                int neighbor = connectedVertices[vertexIndex, i];
                if (neighbor < 0 || neighbor >= positions.Length)
                    continue;

                avg += positions[neighbor];
                used++;
            }

            if (used == 0)
                return new Vector3(0f, 0f, 0f);

            avg /= used;
            return avg - positions[vertexIndex];
        }

        /// <summary>
        /// Same formula as the legacy version but over the neighbor set gathered from runtime
        /// faces; set order does not change the mean.
        /// </summary>
        private static Vector3 ComputeFamLaplacianDelta(int vertexIndex, Vector3[] positions, HashSet<int> neighbors)
        {
            if (positions == null || vertexIndex < 0 || vertexIndex >= positions.Length || neighbors == null || neighbors.Count == 0)
                return new Vector3(0f, 0f, 0f);

            var avg = new Vector3(0f, 0f, 0f);
            int used = 0;

            foreach (int neighbor in neighbors)
            {
                if (neighbor < 0 || neighbor >= positions.Length)
                    continue;

                avg += positions[neighbor];
                used++;
            }

            if (used == 0)
                return new Vector3(0f, 0f, 0f);

            avg /= used;
            return avg - positions[vertexIndex];
        }
    }
}
