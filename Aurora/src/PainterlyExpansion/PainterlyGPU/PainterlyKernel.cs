/*
 * Mesh-editing GPU kernels that run one thread per vertex, face, edge or list entry, or per
 * (entry, neighbour cell) pair. Preview kernels pack positions, normals and colours into flat
 * float streams, and painted vertices are marked by a negative alpha. Normal kernels build face
 * normals for flagged faces, compact those faces and average face normals back onto vertices. A
 * developability pass turns target face normals into per-vertex deltas that a separate launch
 * applies. A spatial hash of sorted cell keys and start indices lets force kernels scan the 27
 * cells around a point, accumulating vectors and weights that ProcessVectors turns into a
 * per-vertex move.
 */
using System;
using Rhino.Geometry;
using System.Dynamic;
using System.Runtime.CompilerServices;
using System.Diagnostics.Eventing.Reader;
using ILGPU.IR.Values;
using ILGPU.Backends.PTX;
using Eto.Forms;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Immutable;
using PainterlyExpansion.PainterlyTypes;
using ILGPU.Backends;
using System.Security.Policy;
using ILGPU.Runtime;
using Rhino.FileIO;
using ILGPU;
using Rhino;
using ILGPU.Algorithms;
namespace PainterlyExpansion.PainterlyGPU
{
    /// <summary>
    /// Static kernel entry points and inlined device helpers. No state is held, so every buffer a
    /// kernel reads or writes is passed in as an ArrayView.
    /// </summary>
    class PainterlyKernel
    {

        /// <summary>
        /// One thread per vertex. Each thread writes three position floats, three normal floats and
        /// four colour floats at offsets index*3 and index*4, so the output views need 3, 3 and 4
        /// floats per vertex. Vertex 5, for example, fills positions 15–17 and colours 20–23.
        /// </summary>
        public static void PackDensePreview(
             Index1D index,
             ArrayView<Vector3> verts,
             ArrayView<Vector3> normals,
             ArrayView<float> activeRange,
             ArrayView<float> packedPositions,
             ArrayView<float> packedNormals,
             ArrayView<float> packedColors,
             float paintSentinelEps,
             int usePaintShader
         )
        {
            // Guards launches sized past the vertex count: a thread beyond either input returns
            // before writing anything.
            if (index >= verts.Length || index >= normals.Length)
                return;

            int outBase = index * 3;
            int colBase = index * 4;

            Vector3 p = verts[index];
            Vector3 n = normals[index];

            packedPositions[outBase + 0] = p.X;
            packedPositions[outBase + 1] = p.Y;
            packedPositions[outBase + 2] = p.Z;

            packedNormals[outBase + 0] = n.X;
            packedNormals[outBase + 1] = n.Y;
            packedNormals[outBase + 2] = n.Z;

            // Paint mode applies only to vertices that activeRange covers. Any vertex beyond its
            // length falls through to the white colour below.
            if (usePaintShader != 0 && index < activeRange.Length)
            {
                float a = activeRange[index];
                // The range is clamped into [0, 1] so the encoded alpha lies in a fixed band.
                if (a < 0f) a = 0f;
                if (a > 1f) a = 1f;

                // Paint sentinel
                packedColors[colBase + 0] = 0f;
                packedColors[colBase + 1] = 0f;
                packedColors[colBase + 2] = 0f;
                // Alpha carries the paint value negated and offset by paintSentinelEps: a = 0.3
                // with eps 0.001 gives −0.301. For a positive eps the alpha is strictly negative
                // even at a = 0, so it can never equal the 1 written for unpainted vertices.
                packedColors[colBase + 3] = -(a + paintSentinelEps);
                return;
            }

            // Standard preview color
            packedColors[colBase + 0] = 1f;
            packedColors[colBase + 1] = 1f;
            packedColors[colBase + 2] = 1f;
            packedColors[colBase + 3] = 1f;
        }

        /// <summary>
        /// Same packing as PackDensePreview, but with one thread per entry of dirtyVertexIndices.
        /// Each thread writes at the vertex's own offsets (vi*3, vi*4), so the streams keep their
        /// full-mesh layout and vertices not in the list keep whatever they already hold.
        /// </summary>
        public static void PackDensePreviewDirty(
            Index1D index,
            ArrayView<int> dirtyVertexIndices,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> normals,
            ArrayView<float> activeRange,
            ArrayView<float> packedPositions,
            ArrayView<float> packedNormals,
            ArrayView<float> packedColors,
            float paintSentinelEps,
            int usePaintShader)
        {
            if (index >= dirtyVertexIndices.Length)
                return;

            int vi = dirtyVertexIndices[index];
            // A negative or out-of-range entry writes nothing, so the packed streams are left
            // untouched for it.
            if (vi < 0 || vi >= verts.Length || vi >= normals.Length)
                return;

            int outBase = vi * 3;
            int colBase = vi * 4;

            Vector3 pos = verts[vi];
            Vector3 n = normals[vi];

            packedPositions[outBase + 0] = pos.X;
            packedPositions[outBase + 1] = pos.Y;
            packedPositions[outBase + 2] = pos.Z;

            packedNormals[outBase + 0] = n.X;
            packedNormals[outBase + 1] = n.Y;
            packedNormals[outBase + 2] = n.Z;

            if (usePaintShader != 0 && vi < activeRange.Length)
            {
                float a = activeRange[vi];
                if (a < 0f) a = 0f;
                if (a > 1f) a = 1f;

                packedColors[colBase + 0] = 0f;
                packedColors[colBase + 1] = 0f;
                packedColors[colBase + 2] = 0f;
                packedColors[colBase + 3] = -(a + paintSentinelEps);
                return;
            }

            packedColors[colBase + 0] = 1f;
            packedColors[colBase + 1] = 1f;
            packedColors[colBase + 2] = 1f;
            packedColors[colBase + 3] = 1f;
        }

        /// <summary>
        /// One thread per triangle row of FaceVertices. A face is processed only if at least one of
        /// its three vertices has a positive nflags entry. Indices outside nflags count as
        /// unflagged; the unsigned casts test both bounds in one comparison, because a negative int
        /// becomes a large uint.
        /// </summary>
        public static void CalculateFaceNormals(
        Index1D index,
        ArrayView2D<int, Stride2D.DenseX> FaceVertices,
        ArrayView<Vector3> verts,
        ArrayView<Vector3> FaceNormals,
        ArrayView<int> nflags,
        ArrayView<int> flags)
        {
            int ix = FaceVertices[index, 0], iy = FaceVertices[index, 1], iz = FaceVertices[index, 2];

            if (((uint)ix >= (uint)nflags.Length || nflags[ix] <= 0) &&
                ((uint)iy >= (uint)nflags.Length || nflags[iy] <= 0) &&
                ((uint)iz >= (uint)nflags.Length || nflags[iz] <= 0))
            {
                flags[index] = 0;
                return;
            }

            // The unnormalised normal is the cross product of the two edges leaving v0, so its
            // direction follows the winding v0→v1→v2.
            Vector3 v0 = verts[ix], v1 = verts[iy], v2 = verts[iz];
            Vector3 e1 = v1 - v0, e2 = v2 - v0;
            Vector3 c = Vector3.Cross(e1, e2);

            float len2 = c.Length;

            // A near-degenerate face (cross length at most 1e-20) writes neither normal nor flag,
            // so both entries keep what they held before this launch.
            if (len2 > 1e-20f)
            {
                FaceNormals[index] = Vector3.Normalize(c);
                flags[index] = 1;
            }
        }

        /// <summary>
        /// Stream compaction: each flagged face reserves one output slot by atomically incrementing
        /// activeFaceCount[0]. That counter must therefore be zero before launch, and
        /// activeFaceIndices must have room for every face that could be flagged. Slot order
        /// follows thread scheduling, not face order.
        /// </summary>
        public static void CompactActiveFacesKernel(
            Index1D faceIdx,
            ArrayView<int> faceFlags,          // 1 if face had any active vertex
            ArrayView<int> activeFaceIndices,  // output array
            ArrayView<int> activeFaceCount)    // [0] = count
        {
            if (faceFlags[faceIdx] <= 0)
                return;

            int outIdx = Atomic.Add(ref activeFaceCount[0], 1);
            activeFaceIndices[outIdx] = faceIdx;
        }

        /// <summary>
        /// One thread per entry of activeVerts. VertexFaces holds up to 16 incident face indices
        /// per vertex, ended early by −1. The face normals are summed without weights and
        /// renormalised.
        /// </summary>
        public static void CalculateVertexNormals(
        Index1D index,
        ArrayView<int> activeVerts,
        ArrayView2D<int, Stride2D.DenseX> VertexFaces,
        ArrayView<Vector3> FaceNormals,
        ArrayView<Vector3> VertNormals)
        {
            int vi = activeVerts[index];
            Vector3 sum = new Vector3(0f, 0f, 0f);

            for (int j = 0; j < 16; j++)
            {
                int f = VertexFaces[vi, j];
                if (f == -1) break;
                sum += FaceNormals[f];
            }

            sum = Vector3.Normalize(sum);

            // When the sum has no usable length the stored vertex normal is kept, except that one
            // already shorter than 1e-20 is set to exactly zero.
            if (sum.Length > 1e-20f)
            {
                VertNormals[vi] = sum;
            }
            else
            {
                if (VertNormals[vi].Length < 1e-20f)
                    VertNormals[vi] = new Vector3(0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Returns the zero vector instead of dividing when the squared length is at most 1e-20 (a
        /// length of at most 1e-10). Otherwise it scales by the reciprocal square root.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static Vector3 SafeNormalize(Vector3 v)
        {
            float len2 = v.X * v.X + v.Y * v.Y + v.Z * v.Z;
            if (len2 <= 1e-20f)
                return new Vector3(0f, 0f, 0f);

            float invLen = 1f / XMath.Sqrt(len2);
            return v * invLen;
        }

        /// <summary>
        /// Derivative of t²/(t² + ε) with ε = 10^−d, namely 2tε/(t² + ε)². It peaks at t = √(ε/3)
        /// and decays for larger t. With d = 2 (ε = 0.01), t = 0.1 gives 0.002/0.0004 = 5, while t
        /// = 1 gives about 0.0196.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float SigmoidDerivGpu(float t, float d)
        {
            float eps = XMath.Pow(10f, -d);
            float denom = t * t + eps;

            // Guards the division when t² and ε are both tiny, for instance when a large d drives
            // ε toward zero.
            if (denom <= 1e-20f)
                return 0f;

            return (2f * t * eps) / (denom * denom);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float Clamp01(float v)
        {
            if (v < 0f) return 0f;
            if (v > 1f) return 1f;
            return v;
        }

        /// <summary>
        /// Adds each component with its own atomic operation. Concurrent adds to one entry all
        /// land, but the three components are not updated as a single unit.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void AtomicAddVec(ArrayView<Vector3> view, int idx, Vector3 v)
        {
            Atomic.Add(ref view[idx].X, v.X);
            Atomic.Add(ref view[idx].Y, v.Y);
            Atomic.Add(ref view[idx].Z, v.Z);
        }

        /// <summary>
        /// One thread per face. A face with no vertex whose activeRange is positive copies its
        /// normal through unchanged. Every other face gets its input normal plus a blend of three
        /// correction vectors weighted by nf, pf and uf. Neighbours are read from faceNormalsIn and
        /// results written to faceNormalsOut, so when these are separate buffers no thread's reads
        /// depend on another thread's writes.
        /// </summary>
        public static void CalculateDevelopabilityFaceTargets(
            Index1D index,
            ArrayView2D<int, Stride2D.DenseX> faceVertices,
            ArrayView2D<int, Stride2D.DenseX> adjacentFaces,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> faceNormalsIn,
            ArrayView<float> activeRange,
            ArrayView<Vector3> faceNormalsOut,
            float delta,
            float nf,
            float pf,
            float uf)
        {
            int v0 = faceVertices[index, 0];
            int v1 = faceVertices[index, 1];
            int v2 = faceVertices[index, 2];

            // Vertex indices outside activeRange count as inactive; the unsigned casts also reject
            // negative indices.
            bool touchesActive =
                (uint)v0 < (uint)activeRange.Length && activeRange[v0] > 0f ||
                (uint)v1 < (uint)activeRange.Length && activeRange[v1] > 0f ||
                (uint)v2 < (uint)activeRange.Length && activeRange[v2] > 0f;

            Vector3 inNormal = faceNormalsIn[index];

            if (!touchesActive)
            {
                faceNormalsOut[index] = inNormal;
                return;
            }

            // --- Same Normal Strength Calculation ---
            Vector3 sameNormalSum = new Vector3(0f, 0f, 0f);
            float sameWeightSum = 0f;

            // Visits up to three adjacent faces, skipping −1 and out-of-range entries. For each,
            // the unit direction from this normal toward the neighbour's is weighted by
            // SigmoidDerivGpu of the difference's length, so neighbours whose normals differ
            // slightly weigh most and strongly creased ones barely count. Identical normals are
            // skipped.
            for (int e = 0; e < 3; e++)
            {
                int adjFace = adjacentFaces[index, e];
                if (adjFace < 0 || adjFace >= faceNormalsIn.Length)
                    continue;

                Vector3 dn = faceNormalsIn[adjFace] - inNormal;
                float mag2 = dn.X * dn.X + dn.Y * dn.Y + dn.Z * dn.Z;
                if (mag2 <= 1e-20f)
                    continue;

                float mag = XMath.Sqrt(mag2);
                dn *= (1f / mag);

                float w = SigmoidDerivGpu(mag, delta);
                sameNormalSum += dn * 0.5f * w;
                sameWeightSum += w;
            }

            // The 0.5 applied inside the loop and again here make this term a quarter of the
            // weighted mean direction. Two equally weighted neighbours along the same unit
            // direction give a vector of length 0.25.
            if (sameWeightSum > 1e-20f)
                sameNormalSum = (sameNormalSum / sameWeightSum) * 0.5f;
            else
                sameNormalSum = new Vector3(0f, 0f, 0f);

            // --- Prev Normal Strength Calculation ---
            Vector3 prevNormalSum = new Vector3(0f, 0f, 0f);
            float prevWeightSum = 0f;

            // Walks the three edges v0→v1, v1→v2 and v2→v0. For each edge it subtracts the
            // normal's component along the unit edge direction, weighted by edge length, so this
            // term pushes the normal toward being perpendicular to the face's edges. The sum is
            // then divided by the total edge length.
            for (int k = 0; k < 3; k++)
            {
                int vi = k == 0 ? v0 : (k == 1 ? v1 : v2);
                int vj = k == 0 ? v1 : (k == 1 ? v2 : v0);

                Vector3 diff = verts[vj] - verts[vi];
                float mag2 = diff.X * diff.X + diff.Y * diff.Y + diff.Z * diff.Z;
                if (mag2 <= 1e-20f)
                    continue;

                float mag = XMath.Sqrt(mag2);
                diff *= (1f / mag);

                float c = Vector3.Dot(inNormal, diff);
                prevNormalSum += -1f * diff * c * mag;
                prevWeightSum += mag;
            }

            if (prevWeightSum > 1e-20f)
                prevNormalSum /= prevWeightSum;
            else
                prevNormalSum = new Vector3(0f, 0f, 0f);

            // --- Unity Normal Strength Calculation ---
            Vector3 unityNormalSum = SafeNormalize(inNormal) - inNormal;

            // --- Final Combined Normalization ---
            float totalWeight = nf + pf + uf;
            // Weights are normalised by their sum, so nf = pf = 1 with uf = 0 averages the first
            // two terms equally. A sum at or below 1e-20 is replaced by 1 to avoid dividing by
            // zero.
            if (totalWeight <= 1e-20f)
                totalWeight = 1f;

            // The unity term, SafeNormalize(n) − n, pulls the normal toward unit length. An input
            // of length 2 yields −0.5 times the input, and a zero input yields zero.
            Vector3 combined = (sameNormalSum * nf + prevNormalSum * pf + unityNormalSum * uf) / totalWeight;
            faceNormalsOut[index] = inNormal + combined;
        }

        /// <summary>
        /// One thread per vertex. For an active vertex, each incident face (the first
        /// vertexFaceCounts entries of its vertexFaces row) contributes the move along that face's
        /// target normal that would put the vertex on the plane through the face centroid. Each
        /// contribution is weighted by the cross-product magnitude divided by three, and the
        /// contributions are averaged.
        /// </summary>
        public static void CalculateDevelopabilityVertexDeltas(
            Index1D index,
            ArrayView<Vector3> verts,
            ArrayView2D<int, Stride2D.DenseX> vertexFaces,
            ArrayView<int> vertexFaceCounts,
            ArrayView2D<int, Stride2D.DenseX> faceVertices,
            ArrayView<Vector3> developNormals,
            ArrayView<float> activeRange,
            ArrayView<float> borderRange,
            ArrayView<Vector3> vertexDelta,
            int useBorder,
            float borderDist
        )
        {
            if (index >= verts.Length)
                return;

            if (index >= activeRange.Length || activeRange[index] <= 0f)
            {
                vertexDelta[index] = new Vector3(0f, 0f, 0f);
                return;
            }

            int faceCount = vertexFaceCounts[index];
            if (faceCount <= 0)
            {
                vertexDelta[index] = new Vector3(0f, 0f, 0f);
                return;
            }

            Vector3 vPos = verts[index];
            Vector3 deltaNormal = new Vector3(0f, 0f, 0f);
            float areaDenom = 0f;

            // Loop over the incident faces of this vertex
            for (int q = 0; q < faceCount; q++)
            {
                int faceId = vertexFaces[index, q];
                if (faceId < 0 || faceId >= developNormals.Length)
                    continue;

                int i0 = faceVertices[faceId, 0];
                int i1 = faceVertices[faceId, 1];
                int i2 = faceVertices[faceId, 2];

                Vector3 q0 = verts[i0];
                Vector3 q1 = verts[i1];
                Vector3 q2 = verts[i2];

                Vector3 cross = Vector3.Cross(q1 - q0, q2 - q0);
                float cross2 = cross.X * cross.X + cross.Y * cross.Y + cross.Z * cross.Z;
                if (cross2 <= 1e-20f)
                    continue;

                float area = XMath.Sqrt(cross2) / 3f;
                Vector3 centroid = (q0 + q1 + q2) * (1.0f / 3.0f);

                Vector3 targetNormal = SafeNormalize(developNormals[faceId]);
                // Signed distance of the vertex from the centroid plane. A vertex 0.2 above the
                // plane contributes −0.2 along the normal before weighting.
                float dist = Vector3.Dot((vPos - centroid), targetNormal);

                Vector3 distDev = -1f * targetNormal * dist * area;
                deltaNormal += distDev;
                areaDenom += area;
            }

            if (areaDenom <= 1e-20f)
            {
                vertexDelta[index] = new Vector3(0f, 0f, 0f);
                return;
            }

            deltaNormal /= areaDenom;

            // Near a border the delta is scaled by min(borderRange, borderDist)/borderDist. A
            // vertex with borderRange 0.5 and borderDist 2 moves at a quarter of full strength;
            // one at or beyond borderDist moves at full strength.
            if (useBorder != 0 && borderDist > 1e-20f && index < borderRange.Length)
            {
                float closeness = borderRange[index];
                if (closeness > borderDist) closeness = borderDist;
                closeness /= borderDist;
                deltaNormal *= closeness;
            }

            // Only half the averaged projection is applied per pass. A vertex 0.2 off the plane of
            // its single incident face, with no border scaling, moves 0.1 toward it.
            vertexDelta[index] = deltaNormal * 0.5f;
        }

        /// <summary>
        /// Adds each precomputed delta to its vertex. Because the deltas wait in vertexDelta until
        /// this separate launch, all of them were computed from the same unmoved positions.
        /// </summary>
        public static void ApplyDevelopabilityDeltas(
            Index1D index,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> vertexDelta)
        {
            if (index >= verts.Length)
                return;

            verts[index] += vertexDelta[index];
        }

        /// <summary>
        /// One thread per edge; its two half-edges sit at 2·index and 2·index + 1, and their start
        /// vertices are the edge's endpoints. Both outputs are zeroed first, so every early return
        /// leaves the edge unflagged with sharpness 0.
        /// </summary>
        public static void EvaluateSharpEdges(
        Index1D index,
        ArrayView<HalfEdgeGPU> halfEdges,
        ArrayView<float> activeRange,
        ArrayView<Vector3> faceNormals,
        ArrayView<float> edgeSharpness,
        ArrayView<int> edgeFlags,
        float cosShowThreshold,
        float cosFullThreshold)
        {
            if (index < 0 || index >= edgeSharpness.Length || index >= edgeFlags.Length)
                return;

            edgeSharpness[index] = 0.0f;
            edgeFlags[index] = 0;

            int heIndex0 = index * 2;
            int heIndex1 = heIndex0 + 1;

            if (heIndex1 >= halfEdges.Length)
                return;

            HalfEdgeGPU he0 = halfEdges[heIndex0];
            HalfEdgeGPU he1 = halfEdges[heIndex1];

            int va = he0.StartVertex;
            int vb = he1.StartVertex;

            if (va < 0 || vb < 0 || va >= activeRange.Length || vb >= activeRange.Length)
                return;

            // An edge with neither endpoint in the active range is left unscored.
            if (activeRange[va] <= 0.0f && activeRange[vb] <= 0.0f)
                return;

            int f0 = he0.AdjacentFace;
            int f1 = he1.AdjacentFace;

            // Only edges with two valid faces can be scored, so a boundary edge whose face index
            // is negative is never flagged.
            if (f0 < 0 || f1 < 0 || f0 >= faceNormals.Length || f1 >= faceNormals.Length)
                return;

            Vector3 n0 = SafeNormalize(faceNormals[f0]);
            Vector3 n1 = SafeNormalize(faceNormals[f1]);

            float dot = Vector3.Dot(n0, n1);
            if (dot < -1.0f) dot = -1.0f;
            if (dot > 1.0f) dot = 1.0f;

            // The dot is first clamped to [−1, 1] to absorb rounding. An edge goes on only when
            // the cosine between its face normals is at or below cosShowThreshold.
            if (dot > cosShowThreshold)
                return;

            float denom = cosShowThreshold - cosFullThreshold;
            if (denom <= 1e-6f)
                denom = 1e-6f;

            // Sharpness ramps linearly from 0 at cosShowThreshold to 1 at cosFullThreshold: with
            // thresholds 0.9 and 0.5, a dot of 0.7 gives t = 0.5. The floor on the denominator
            // keeps the ramp finite when the thresholds are equal or reversed. A t at or below
            // 1e-6 counts as not sharp.
            float t = Clamp01((cosShowThreshold - dot) / denom);
            if (t <= 1e-6f)
                return;

            edgeSharpness[index] = t;
            edgeFlags[index] = 1;
        }

        /// <summary>
        /// Same atomic compaction as CompactActiveFacesKernel, applied to edge flags:
        /// sharpEdgeCount[0] must start at zero, and entries land in scheduling order.
        /// </summary>
        public static void CompactSharpEdges(
            Index1D index,
            ArrayView<int> edgeFlags,
            ArrayView<int> sharpEdgeIndices,
            ArrayView<int> sharpEdgeCount)
        {
            if (index >= edgeFlags.Length)
                return;

            if (edgeFlags[index] <= 0)
                return;

            int outIndex = Atomic.Add(ref sharpEdgeCount[0], 1);
            sharpEdgeIndices[outIndex] = index;
        }

        /// <summary>
        /// One thread per compacted sharp edge, each emitting a two-vertex line segment. It writes
        /// six position floats, six normal floats and eight colour floats at offsets index·6 and
        /// index·8, so entry 3 fills positions 18–23 and colours 24–31.
        /// </summary>
        public static void BuildSharpEdgeLineStream(
         Index1D index,
         ArrayView<int> sharpEdgeIndices,
         ArrayView<HalfEdgeGPU> halfEdges,
         ArrayView<Vector3> verts,
         ArrayView<Vector3> faceNormals,
         ArrayView<float> edgeSharpness,
         ArrayView<float> outPositions,
         ArrayView<float> outNormals,
         ArrayView<float> outColors,
         float lineOffset)
        {
            if (index >= sharpEdgeIndices.Length)
                return;

            int edgeIndex = sharpEdgeIndices[index];
            int heIndex0 = edgeIndex * 2;
            int heIndex1 = heIndex0 + 1;

            if (heIndex1 >= halfEdges.Length)
                return;

            HalfEdgeGPU he0 = halfEdges[heIndex0];
            HalfEdgeGPU he1 = halfEdges[heIndex1];

            int v0 = he0.StartVertex;
            int v1 = he1.StartVertex;

            if (v0 < 0 || v1 < 0 || v0 >= verts.Length || v1 >= verts.Length)
                return;

            Vector3 p0 = verts[v0];
            Vector3 p1 = verts[v1];

            Vector3 dir = new Vector3(0.0f, 0.0f, 1.0f);

            int f0 = he0.AdjacentFace;
            int f1 = he1.AdjacentFace;

            // With both faces present, the line is lifted by lineOffset along the normalised sum
            // of the two face normals, and that direction becomes the line normal. Otherwise the
            // line stays on the surface with a +Z normal.
            if (f0 >= 0 && f1 >= 0 && f0 < faceNormals.Length && f1 < faceNormals.Length)
            {
                Vector3 n = SafeNormalize(faceNormals[f0] + faceNormals[f1]);
                if (n.X * n.X + n.Y * n.Y + n.Z * n.Z > 1e-20f)
                {
                    dir = n;
                    p0 += n * lineOffset;
                    p1 += n * lineOffset;
                }
            }

            float sharp = 0.0f;
            if (edgeIndex >= 0 && edgeIndex < edgeSharpness.Length)
                sharp = Clamp01(edgeSharpness[edgeIndex]);

            // Colour ramps with sharpness. Sharpness 0 gives (0.16, 0.72, 1) at alpha 0, so barely
            // sharp edges fade out; sharpness 1 gives about (0.96, 0.99, 1) at alpha 1. An index
            // outside edgeSharpness counts as sharpness 0.
            float r = 0.16f + 0.79999995f * sharp;
            float g = 0.72f + 0.26999998f * sharp;
            float b = 1.0f;
            float a = sharp;

            int posBase = (index * 2) * 3;
            int colBase = (index * 2) * 4;

            outPositions[posBase + 0] = p0.X;
            outPositions[posBase + 1] = p0.Y;
            outPositions[posBase + 2] = p0.Z;
            outPositions[posBase + 3] = p1.X;
            outPositions[posBase + 4] = p1.Y;
            outPositions[posBase + 5] = p1.Z;

            outNormals[posBase + 0] = dir.X;
            outNormals[posBase + 1] = dir.Y;
            outNormals[posBase + 2] = dir.Z;
            outNormals[posBase + 3] = dir.X;
            outNormals[posBase + 4] = dir.Y;
            outNormals[posBase + 5] = dir.Z;

            outColors[colBase + 0] = r;
            outColors[colBase + 1] = g;
            outColors[colBase + 2] = b;
            outColors[colBase + 3] = a;

            outColors[colBase + 4] = r;
            outColors[colBase + 5] = g;
            outColors[colBase + 6] = b;
            outColors[colBase + 7] = a;
        }

        /// <summary>
        /// Adds the unit-length form of the separation vector returned by
        /// PainterlySearch.ComputeSeparation for this entry, or nothing when that vector's
        /// magnitude is at most 1e-6.
        /// </summary>
        public static void UpdateVecs(
         Index1D index,
         ArrayView<Vector3> vecs)
        {
            if (index >= vecs.Length)
                return;

            Vector3 separation = PainterlySearch.ComputeSeparation(index, vecs);

            if (Vector3.Magnitude(separation) > 1e-6f)
                separation = Vector3.Normalize(separation);
            else
                separation = new Vector3(0f, 0f, 0f);

            vecs[index] += separation;

        }
        /// <summary>
        /// First stage of the spatial hash, run with one thread per vertex. HashIndices is reset to
        /// the identity permutation, and HashKey gets the key of the grid cell holding the vertex,
        /// using cell size cellSize[0] and origin minBounds[0]. StartIndices is filled with
        /// int.MaxValue, which afterwards marks cells that hold no vertex.
        /// </summary>
        public static void CreateHashKeyGPU(
          Index1D index,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> minBounds,
            ArrayView<int> HashIndices,
            ArrayView<int> HashKey,
            ArrayView<int> StartIndices,
            ArrayView<float> cellSize)
        {
            int ivert = (int)index;
            Vector3 minB = minBounds[0];
            float dCell = cellSize[0];
            int count = (int)verts.Length;

            HashIndices[ivert] = ivert;

            HashKey[ivert] = SpatialHash.CreateHashKey(
                SpatialHash.CreateHash(SpatialHash.CreateGridPosition(
                    new Vector3(verts[ivert].X, verts[ivert].Y, verts[ivert].Z), minB, dCell)),
                count);

            StartIndices[ivert] = int.MaxValue;
        }

        public static void RadixSortBitKernel(Index1D index,
        ArrayView<int> keys,
        ArrayView<int> values,
        ArrayView<int> tempKeys,
        ArrayView<int> tempValues,
        ArrayView<int> bitFlags,
        ArrayView<int> scanResults,
        ArrayView<int> bit)
        {
        }
        public static void ScatterKernel(Index1D index, ArrayView<int> keys, 
            ArrayView<int> values, ArrayView<int> tempKeys, ArrayView<int> tempValues, 
            ArrayView<int> bitFlags, ArrayView<int> scanResults, ArrayView<int> totalZeros)
        {
        }

        public static void InclusiveScanKernel(Index1D index, ArrayView<int> input, ArrayView<int> output)
        {
        }

        public static void BitonicSort(
            Index1D index,
            ArrayView<int> keys,
            ArrayView<int> values,
            ArrayView<int> ints)
        {
        }

        /// <summary>
        /// Expects HashKey sorted ascending with HashIndices reordered alongside it. Each thread
        /// that begins a run of equal keys records its position as the start of that key's cell, so
        /// later kernels can scan from StartIndices[key] until the key changes. For example, sorted
        /// keys 4, 4, 7 set StartIndices[4] = 0 and StartIndices[7] = 2.
        /// </summary>
        public static void CreateStartIndicesGPU(
           Index1D index,
            ArrayView<int> HashIndices,
            ArrayView<int> HashKey,
            ArrayView<int> StartIndices)
        {
            int idx = (int)index;
            uint myKey = (uint)HashKey[idx];
            // At idx 0 the previous key is −1 cast to uint (uint.MaxValue), so position 0 always
            // starts a run unless its own key casts to that same value.
            uint prevKey = (uint)(idx == 0 ? -1 : HashKey[idx - 1]);

            if (myKey != prevKey)
            {
                StartIndices[(int)myKey] = idx;
            }
        }


        /// <summary>
        /// Zeros the accumulators of each listed vertex before the force kernels add into them.
        /// Without this, contributions from the previous step would carry over.
        /// </summary>
        public static void ClearMotionVectors(
            Index1D i,
            ArrayView<int> searchIndices,
            ArrayView<Vector3> vecs,
            ArrayView<float> weights)
        {
            int sv = searchIndices[i];
            vecs[sv] = new Vector3(0, 0, 0);
            weights[sv] = 0.0f;
        }

        /// <summary>
        /// One thread per (search entry, neighbour cell) pair: X selects the vertex
        /// searchIndices[X], and Y selects one of the 27 offsets3D entries, so Y values of 27 or
        /// more do nothing. Entries whose key matches the target cell are scanned from
        /// StartIndices[key] until the sorted key changes. An empty cell starts at int.MaxValue, so
        /// its loop never runs.
        /// </summary>
        public static void CalculateVectors(
           Index2D index,
            ArrayView<Vector3> verts,
            ArrayView<int> searchIndices,
            ArrayView<Vector3> vecs,
            ArrayView<float> weights,
            ArrayView<float> collisionDist,
            ArrayView<Vector3> minBounds,
            ArrayView<int> HashIndices,
            ArrayView<int> HashKey,
            ArrayView<int> StartIndices,
            ArrayView<int3> offsets3D)
        {

            int i = index.X;
            int j = index.Y;

            if (index.X == -1 || index.X >= verts.Length || searchIndices[index.X] > verts.Length)
            {
                return;
            }

            Vector3 minB = minBounds[0];
            float cellDist = collisionDist[0];
            float weight = collisionDist[1];
            Vector3 SourceVert = verts[searchIndices[i]];
            int3 GridPos = SpatialHash.CreateGridPosition(SourceVert, minB, cellDist);

            int Hash = SpatialHash.CreateHash(GridPos);

            int Key = SpatialHash.CreateHashKey(Hash, (int)verts.Length);

            if (j < 27)
            {
                int hash = SpatialHash.CreateHashKey(SpatialHash.CreateHash(GridPos + offsets3D[j]), (int)verts.Length);

                for (int k = StartIndices[hash]; k < verts.Length; k++)
                {
                    if (HashKey[k] != hash) break;

                    int SearchPos = HashIndices[k];

                    if (SearchPos == searchIndices[i])
                    {
                        continue;
                    }
                    else
                    {
                        Vector3 SearchVert = verts[SearchPos];
                        float dist = Vector3.Distance(SourceVert, SearchVert);

                        // Each neighbour closer than collisionDist[0] pushes the vertex away along
                        // the line between them by weight·0.5·(cellDist − dist). With cellDist 1,
                        // dist 0.4 and weight 1, the factor is 0.5·(−0.6)/0.4 = −0.75, a vector of
                        // length 0.3 away from the neighbour. Coincident points (dist 0) are
                        // skipped to avoid dividing by zero.
                        if (dist < cellDist && dist > 0)
                        {
                            Vector3 SourceVec = SearchVert - SourceVert;
                            SourceVec *= weight * 0.5f * (dist - cellDist) / dist;
                            // Atomics are required because the 27 threads of one vertex, and any
                            // repeated entries in searchIndices, add into the same vertex entry.
                            AtomicAddVec(vecs, searchIndices[i], SourceVec);
                            Atomic.Add(ref weights[searchIndices[i]], weight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Variant of the force pass that writes each (vertex, offset) result into its own slot,
        /// vecs[sv, j] and weights[sv, j], with plain adds rather than atomics. The slots are only
        /// ever added to, so they must be zeroed beforehand. ProcessVectors with the 2D views then
        /// sums the 27 slots of each row.
        /// </summary>
        public static void CalculateVectors(
          Index2D index,
            ArrayView<Vector3> verts,
            ArrayView<int> searchIndices,
            ArrayView2D<Vector3, Stride2D.DenseX> vecs,
            ArrayView2D<float, Stride2D.DenseX> weights,
            ArrayView<float> collisionDist,
            ArrayView<Vector3> minBounds,
            ArrayView<int> HashIndices,
            ArrayView<int> HashKey,
            ArrayView<int> StartIndices,
            ArrayView<int3> offsets3D)
        {
            int i = index.X;
            int j = index.Y;

            if (index.X == -1 || index.X >= verts.Length || searchIndices[index.X] > verts.Length)
            {
                return;
            }

            Vector3 minB = minBounds[0];
            float cellDist = collisionDist[0];
            float weight = collisionDist[1];
            Vector3 SourceVert = verts[searchIndices[i]];
            int3 GridPos = SpatialHash.CreateGridPosition(SourceVert, minB, cellDist);

            int Hash = SpatialHash.CreateHash(GridPos);

            int Key = SpatialHash.CreateHashKey(Hash, (int)verts.Length);

            if (j < 27)
            {
                int hash = SpatialHash.CreateHashKey(SpatialHash.CreateHash(GridPos + offsets3D[j]), (int)verts.Length);

                for (int k = StartIndices[hash]; k < verts.Length; k++)
                {
                    if (HashKey[k] != hash) break;

                    int SearchPos = HashIndices[k];

                    if (SearchPos == searchIndices[i])
                    {
                        continue;
                    }
                    else
                    {
                        Vector3 SearchVert = verts[SearchPos];
                        float dist = Vector3.Distance(SourceVert, SearchVert);

                        if (dist < cellDist && dist > 0)
                        {
                            Vector3 SourceVec = SearchVert - SourceVert;
                            SourceVec *= weight * 0.5f * (dist - cellDist) / dist;
                            vecs[searchIndices[i], j] += SourceVec;
                            weights[searchIndices[i], j] += weight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folds the 27 per-offset slots of row index into the flat accumulators, adding to
        /// whatever those already hold. Rows are addressed by vertex index, matching the rows that
        /// the 2D CalculateVectors writes at searchIndices[i].
        /// </summary>
        public static void ProcessVectors(
           Index1D index,
             ArrayView<Vector3> vecs,
             ArrayView<float> weights,
            ArrayView2D<Vector3, Stride2D.DenseX> vecs2D,
            ArrayView2D<float, Stride2D.DenseX> weights2D)
        {
            for (int i = 0; i < 27; i++)
            {
                vecs[index] += vecs2D[(int)index, i];
                weights[index] += weights2D[(int)index, i];
            }
        }

        /// <summary>
        /// For each point of searchVerts, adds the normals of hashed verts within collisionDist[2],
        /// each scaled by (cellDist − dist)/dist, which grows as the point gets closer: with
        /// cellDist 1, dist 0.5 gives 1 and dist 0.25 gives 3. The grid origin is minBounds[1] and
        /// keys use verts.Length, so the hash must be the one built over verts.
        /// </summary>
        public static void CalculateMeshAttractor(
         Index2D index,
           ArrayView<Vector3> verts,
           ArrayView<int> searchIndices,
           ArrayView<Vector3> vecs,
           ArrayView<float> weights,
           ArrayView<float> collisionDist,
           ArrayView<Vector3> minBounds,
           ArrayView<int> HashIndices,
           ArrayView<int> HashKey,
           ArrayView<int> StartIndices,
           ArrayView<int3> offsets3D,
           ArrayView<Vector3> normals,
           ArrayView<Vector3> searchVerts)
        {

            int i = index.X;
            int j = index.Y;

            if (index.X == -1 || index.X >= searchIndices.Length || searchIndices[index.X] > searchVerts.Length)
            {
                return;
            }

            Vector3 minB = minBounds[1];
            float cellDist = collisionDist[2];
            float weight = collisionDist[1];
            Vector3 SourceVert = searchVerts[searchIndices[i]];
            int3 GridPos = SpatialHash.CreateGridPosition(SourceVert, minB, cellDist);

            int Hash = SpatialHash.CreateHash(GridPos);

            int Key = SpatialHash.CreateHashKey(Hash, (int)verts.Length);

            if (j < 27)
            {
                int hash = SpatialHash.CreateHashKey(SpatialHash.CreateHash(GridPos + offsets3D[j]), (int)verts.Length);

                for (int k = StartIndices[hash]; k < verts.Length; k++)
                {
                    if (HashKey[k] != hash) break;

                    int SearchPos = HashIndices[k];

                    if (SearchPos == searchIndices[i])
                    {
                        continue;
                    }
                    else
                    {
                        Vector3 SearchVert = verts[SearchPos];
                        float dist = Vector3.Distance(SourceVert, SearchVert);

                        if (dist < cellDist && dist > 0)
                        {
                            Vector3 SearchVec = normals[SearchPos];
                            SearchVec *= (cellDist - dist) / dist;
                            AtomicAddVec(vecs, searchIndices[i], SearchVec);
                            Atomic.Add(ref weights[searchIndices[i]], weight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One thread per edge (half-edges 2·index and 2·index + 1); boundary edges are skipped. v2
        /// and v3 are the start vertices of each half-edge's previous half-edge, the vertices
        /// opposite the edge in its two triangles. Two forces are added: bending pulls all four
        /// vertices toward a shared plane, and a spring pulls the endpoints together when the edge
        /// is longer than collisionDist[0].
        /// </summary>
        public static void CalculateBendingResistance(
            Index1D index,
            ArrayView<Vector3> verts,
            ArrayView<HalfEdgeGPU> halfedges,
            ArrayView<int> activeHalfEdges,
            ArrayView<Vector3> vecs,
            ArrayView<float> weights,
            ArrayView<float> bendingWeight,
            ArrayView<float> collisionDist
            )
        {
            int e0 = index * 2;
            int e1 = e0 + 1;

            if (halfedges[e0].AdjacentFace == -1 || halfedges[e1].AdjacentFace == -1)
            {
                return;
            }

            if (e0 > e1)
                return;

            int v0 = halfedges[e0].StartVertex;
            int v1 = halfedges[e1].StartVertex;
            int v2 = halfedges[halfedges[e0].PrevHalfEdge].StartVertex;
            int v3 = halfedges[halfedges[e1].PrevHalfEdge].StartVertex;

            Vector3 p0 = verts[v0];
            Vector3 p1 = verts[v1];
            Vector3 p2 = verts[v2];
            Vector3 p3 = verts[v3];
            Vector3 p_ = p1 - p0;

            // N0 and N1 are the two triangle normals, each as long as twice its triangle's area.
            // Dividing their sum by the sum of their lengths gives an area-weighted average normal
            // for the hinge, and the plane passes through the mean of the four vertices.
            Vector3 N0 = Vector3.Cross(p_, p2 - p0);
            Vector3 N1 = Vector3.Cross((p3 - p0), p_);
            Vector3 normal = (N0 + N1) / (N0.Length + N1.Length);
            Vector3 avg = (float)0.25 * (p0 + p1 + p2 + p3);

            PlaneGPU p = new PlaneGPU(avg, normal);

            // Each vertex moves toward its closest point on that plane, scaled by
            // bendingWeight[0]. Each also gains weight bendingWeight[0], so the later division
            // averages these moves with the other forces.
            AtomicAddVec(vecs, v0, bendingWeight[0] * (p.ClosestPoint(p0) - p0));
            AtomicAddVec(vecs, v1, bendingWeight[0] * (p.ClosestPoint(p1) - p1));
            AtomicAddVec(vecs, v2, bendingWeight[0] * (p.ClosestPoint(p2) - p2));
            AtomicAddVec(vecs, v3, bendingWeight[0] * (p.ClosestPoint(p3) - p3));
            Atomic.Add(ref weights[v0], bendingWeight[0]);
            Atomic.Add(ref weights[v1], bendingWeight[0]);
            Atomic.Add(ref weights[v2], bendingWeight[0]);
            Atomic.Add(ref weights[v3], bendingWeight[0]);

            int u = halfedges[e0].StartVertex;
            int v = halfedges[e1].StartVertex;

            Vector3 vector = verts[v] - verts[u];
            float dist = vector.Length;

            if(dist > 1e-8)
            {
                float cellDist = collisionDist[0];
                float weight = bendingWeight[1];

                // Only stretching beyond cellDist is resisted. With dist 1.5, cellDist 1 and
                // bendingWeight[1] = 0.2, u gets 0.1 toward v along the edge and v gets 0.1 toward
                // u.
                float d = dist - cellDist;
                if(d > 0)
                {
                    Vector3 V2 = vector / dist;
                    Vector3 vec = weight * d * V2;
                    AtomicAddVec(vecs, u, vec);
                    AtomicAddVec(vecs, v, -1f * vec);
                    Atomic.Add(ref weights[u], weight);
                    Atomic.Add(ref weights[v], weight);
                }
            }
        }

        /// <summary>
        /// One thread per vertex. Each connected vertex whose normal is not parallel to this one
        /// (cross length at least 1e-5) adds angle/vC to a running mean, using VectorAngle between
        /// the two normals measured in the plane of their cross product. Entries that are −1 or out
        /// of range add nothing but still count in vC.
        /// </summary>
        public static void CalculateCurvature(
          Index1D index,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> normals,
            ArrayView2D<int, Stride2D.DenseX> ConnectedVertices,
            ArrayView<int> vertCount,
            ArrayView<float> curvature)
        {

            if (index >= normals.Length)
            {
                return;
            }

            if (index >= curvature.Length)
            {
                return;
            }

            Vector3 avg = new Vector3(0, 0, 0);
            Vector3 normal = normals[index];
            int vC = vertCount[index];

            if (vC == 0)
            {
                curvature[index] = 0;
                return;
            }

            float angle = 0;

            for (int i = 0; i < vC; i++)
            {
                // If ConnectedVertices is too small for this vertex or for vC columns, the vertex
                // gets curvature 0.
                if (index >= ConnectedVertices.Extent.X || i >= ConnectedVertices.Extent.Y)
                {
                    curvature[index] = 0;
                    return;
                }

                if (ConnectedVertices[index, i] == -1 || ConnectedVertices[index, i] >= normals.Length || i >= vC)
                {
                    continue;
                }

                Vector3 newNormal = normals[ConnectedVertices[index, i]];
                Vector3 cross = Vector3.Cross(normal, newNormal);

                if (Vector3.Magnitude(cross) < 1e-5)
                    continue;

                PlaneGPU p = new PlaneGPU(avg, cross);
                float vecAngle = normal.VectorAngle(newNormal, p);

                if (vecAngle > 1e-8)
                {
                    angle += vecAngle / vC;
                }
            }

            // The mean angle is square-rooted and multiplied by 57.2957795/180 (about 0.318), so a
            // mean of 0.5 gives √0.5·0.318 ≈ 0.225. Results below 1e-5 or NaN become 0, and
            // results above 1 become 1.
            float curve = (float)(MathGPU.Sqrt(angle) * 57.2957795f / 180.0f);

            if (curve < 1e-5 || float.IsNaN(curve))
                curve = 0.0f;

            if (curve > 1)
                curve = 1.0f;

            curvature[index] = curve;
        }
        public static void BuildSpatialHash(
            Index2D index,
        ArrayView<Vector3> verts,
        ArrayView<float> collisionDist,
        ArrayView<Vector3> minBounds,
        ArrayView<int> HashIndices,
        ArrayView<int> HashKey,
        ArrayView<int> StartIndices,
        ArrayView<int3> offsets3D)
        {
        }

        /// <summary>
        /// One thread per (mouse sample, neighbour cell) pair. Each hashed vertex within
        /// collisionDist[2] of sample i is edited according to keys[i], with a falloff modifier of
        /// (1 − dist/cellDist)/8, which is 0.0625 at half the radius. Key 0 raises activeRange, key
        /// 1 lowers it, key 2 nudges the vertex toward its neighbours' mean, and keys 3 and 4 move
        /// it along camDir[i].
        /// </summary>
        public static void CalculateMouseSamples(
            Index2D index,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> mouseSamples,
            ArrayView<float> collisionDist,
            ArrayView<Vector3> minBounds,
            ArrayView<int> HashIndices,
            ArrayView<int> HashKey,
            ArrayView<int> StartIndices,
            ArrayView<int3> offsets3D,
            ArrayView<float> activeRange,
            ArrayView<int> keys,
            ArrayView<Vector3> camDir,
            ArrayView2D<int, Stride2D.DenseX> ConnectedVertices,
            ArrayView<int> vertCount,
            ArrayView<Vector3> vecs)
        {
            int i = index.X;
            int j = index.Y;

            if (index.X == -1 || index.X >= mouseSamples.Length)
            {
                return;
            }

            Vector3 minB = minBounds[0];
            float cellDist = collisionDist[2];
            float weight = collisionDist[0];
            Vector3 sourceVert = mouseSamples[i];
            int3 gridPos = SpatialHash.CreateGridPosition(sourceVert, minB, cellDist);

            int hash = SpatialHash.CreateHash(gridPos);
            int key = SpatialHash.CreateHashKey(hash, (int)HashIndices.Length);

            if (j < 27)
            {
                int hashIdx = SpatialHash.CreateHashKey(SpatialHash.CreateHash(gridPos + offsets3D[j]), (int)HashIndices.Length);
                for (int k = StartIndices[hashIdx]; k < HashIndices.Length; k++)
                {
                    if (HashKey[k] != hashIdx) break;

                    int SearchPos = HashIndices[k];
                    if (SearchPos == i) continue;

                    Vector3 searchVert = verts[SearchPos];
                    float dist = Vector3.Distance(sourceVert, searchVert);

                    if (dist < cellDist && dist > 0)
                    {
                        float modifier = (1.0f - dist / cellDist) / 8.0f;
                        
                        if (keys[i] == 0 && keys[i] != 1 && keys[i] != 11)
                        {
                            Atomic.Add(ref activeRange[SearchPos], modifier);
                        }
                        else if (keys[i] == 1)
                        {
                            Atomic.Add(ref activeRange[SearchPos], -modifier);
                        }

                        // activeRange is clamped to [0, 1] after every visit, whichever key
                        // applied.
                        if (activeRange[SearchPos] < 0.0f) activeRange[SearchPos] = 0.0f;
                        if (activeRange[SearchPos] > 1.0f) activeRange[SearchPos] = 1.0f;

                        if (keys[i] == 2)
                        {
                            // For key 2, the vertex moves half-way toward the mean of its
                            // connected vertices, scaled by the falloff modifier.
                            Vector3 averageV = new Vector3(0, 0, 0);
                            int vertC = vertCount[SearchPos];
                            for (int q = 0; q < vertC; q++)
                            {
                                int vertexIndex = ConnectedVertices[SearchPos, q];
                                averageV += verts[vertexIndex];
                            }
                            averageV /= (float)vertC;
                            Vector3 normalfin = (averageV - verts[SearchPos]);

                            AtomicAddVec(vecs, SearchPos, (normalfin / 2) * modifier);
                        }

                        // 3- drag / push / 4- pull
                        if (keys[i] == 3 || keys[i] == 4)
                        {
                            if (keys[i] == 4)
                            {
                                modifier *= (-1.0f);
                            }
                            // Pushes scale camDir[i] by collisionDist[0]/2.5 and by the falloff;
                            // for key 4 the modifier's sign was flipped just above, so the move
                            // runs the opposite way.
                            AtomicAddVec(vecs, SearchPos, modifier * (camDir[i] * (weight / 2.5f)));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Final per-vertex step for each entry of searchIndices. The accumulated force is divided
        /// by its weight, normalised and scaled by mForce·activeRange, then a smoothing term (mean
        /// of connected vertices minus the vertex, times activeRange) is added, and the sum
        /// replaces vecs for that vertex. activeRange then decays by 0.0025 per call, floored at 0,
        /// so a value of 1 reaches 0 after 400 calls.
        /// </summary>
        public static void ProcessVectors(
              Index1D index,
              ArrayView<Vector3> verts,
              ArrayView<Vector3> vecs,
              ArrayView<float> weights,
              ArrayView<int> searchIndices,
              float mForce,
              ArrayView2D<int, Stride2D.DenseX> ConnectedVertices,
              ArrayView<int> vertCount,
              ArrayView<float> activeRange)
        {
            int i = (int)index;

            Vector3 VecFin;
            VecFin = vecs[searchIndices[i]] / weights[searchIndices[i]];
            VecFin = Vector3.Normalize(VecFin);
            VecFin *= mForce * activeRange[searchIndices[i]];

            int vertC = vertCount[searchIndices[i]];
            Vector3 averageV;
            averageV = new Vector3(0, 0, 0);

            for (int j = 0; j < vertC; j++)
            {
                if (index >= ConnectedVertices.Extent.X || j >= ConnectedVertices.Extent.Y)
                    return;

                if (ConnectedVertices[searchIndices[i], j] != -1 && j < vertC)
                {
                    int vertexIndex = ConnectedVertices[searchIndices[i], j];
                    averageV += verts[vertexIndex];
                }
            }
            //avg
            averageV /= (float)vertC;
            Vector3 normalfin;
            normalfin = (averageV - verts[searchIndices[i]]) * activeRange[searchIndices[i]];
            vecs[searchIndices[i]] = VecFin + normalfin;
            if (activeRange[searchIndices[i]] > 0.0f)
            {
                activeRange[searchIndices[i]] -= 0.25f / 100.0f;
                if (activeRange[searchIndices[i]] < 0.0f)
                    activeRange[searchIndices[i]] = 0.0f;
            }
        }
    }
}
