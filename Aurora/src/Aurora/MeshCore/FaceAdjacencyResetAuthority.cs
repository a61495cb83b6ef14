/*
 * Evaluate packs caller-supplied ownership flags and facts read from the authority mesh into a new
 * report, then derives one readiness flag from eight of those values. If any of the eight is
 * false, it adds a message for each failing condition. If all are true, it adds a single ready
 * message. It builds and returns only the new report and does not modify the mesh.
 */
using System.Linq;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Read-only parity evaluator for the FAM reset/runtime authority cutover.
    ///
    /// This class does not change any preview, mesh, or painter path.  It records
    /// whether a FAM kernel runtime is the live authority for reset/display work,
    /// and reports whether legacy mesh-derived shadow paths are quarantined.
    /// </summary>
    public static class FaceAdjacencyResetAuthority
    {
        /// <summary>
        /// A null mesh does not throw: it is reported as invalid with zero vertices and zero faces.
        /// The legacy-shadow and half-edge-fallback flags are copied into the report but play no
        /// part in readiness or messages.
        /// </summary>
        public static FaceAdjacencyResetAuthorityReport Evaluate(
            Mesh authorityMesh,
            bool activated,
            string source,
            bool previewOwnedByFam,
            bool edgeOwnedByFam,
            bool oneRingOwnedByFam,
            bool spatialHashBuiltFromAuthorityMesh,
            bool painterlyMeshBuiltFromAuthorityMesh,
            bool borderRangeBuiltFromAuthorityMesh,
            bool legacyShadowAvailable,
            bool halfEdgeFallbackAvailable,
            string reason)
        {
            // Null source and reason strings become empty strings, so readers of the report never
            // see null in those fields.
            var report = new FaceAdjacencyResetAuthorityReport
            {
                Activated = activated,
                Source = source ?? string.Empty,
                AuthorityMeshValid = authorityMesh != null && authorityMesh.IsValid,
                AuthorityMeshVertexCount = authorityMesh != null ? authorityMesh.Vertices.Count : 0,
                AuthorityMeshFaceCount = authorityMesh != null ? authorityMesh.Faces.Count : 0,
                PreviewOwnedByFAM = previewOwnedByFam,
                EdgeOwnedByFAM = edgeOwnedByFam,
                OneRingOwnedByFAM = oneRingOwnedByFam,
                SpatialHashBuiltFromAuthorityMesh = spatialHashBuiltFromAuthorityMesh,
                PainterlyMeshBuiltFromAuthorityMesh = painterlyMeshBuiltFromAuthorityMesh,
                BorderRangeBuiltFromAuthorityMesh = borderRangeBuiltFromAuthorityMesh,
                LegacyShadowAvailable = legacyShadowAvailable,
                HalfEdgeFallbackAvailable = halfEdgeFallbackAvailable,
                Reason = reason ?? string.Empty
            };

            // Readiness is a strict AND of activation, mesh validity, three FAM ownership flags
            // and three built-from-authority flags. For example, if everything is true except
            // BorderRangeBuiltFromAuthorityMesh, readiness is false.
            report.AuthorityReady =
                report.Activated &&
                report.AuthorityMeshValid &&
                report.PreviewOwnedByFAM &&
                report.EdgeOwnedByFAM &&
                report.OneRingOwnedByFAM &&
                report.SpatialHashBuiltFromAuthorityMesh &&
                report.PainterlyMeshBuiltFromAuthorityMesh &&
                report.BorderRangeBuiltFromAuthorityMesh;

            // The checks are independent ifs rather than an else-if chain, so every failing
            // condition adds its own message. An inactive runtime with a null mesh yields two
            // messages: inactive and invalid mesh.
            if (!report.AuthorityReady)
            {
                // This is the only message that also says which mesh stays authoritative when the
                // FAM runtime is not active.
                if (!report.Activated)
                {
                    report.Messages.Add("FAM reset authority is not active; cleaned mesh remains authoritative.");
                }

                if (!report.AuthorityMeshValid)
                {
                    report.Messages.Add("Reset authority mesh is invalid.");
                }

                if (!report.PreviewOwnedByFAM)
                {
                    report.Messages.Add("Stopped-state preview is not owned by FAM.");
                }

                if (!report.EdgeOwnedByFAM)
                {
                    report.Messages.Add("Edge helper topology is not owned by FAM.");
                }

                if (!report.OneRingOwnedByFAM)
                {
                    report.Messages.Add("Live one-ring kernel tables are not owned by FAM.");
                }

                if (!report.SpatialHashBuiltFromAuthorityMesh)
                {
                    report.Messages.Add("Spatial hash was not built from the selected reset authority mesh.");
                }

                if (!report.PainterlyMeshBuiltFromAuthorityMesh)
                {
                    report.Messages.Add("PainterlyMesh was not built from the selected reset authority mesh.");
                }

                if (!report.BorderRangeBuiltFromAuthorityMesh)
                {
                    report.Messages.Add("Border range was not built from the selected reset authority mesh.");
                }
            }
            else
            {
                // The ready case always produces exactly one message and no per-condition
                // messages.
                report.Messages.Add("FaceAdjacency reset/runtime authority cutover is ready for legacy quarantine.");
            }

            return report;
        }
    }
}
