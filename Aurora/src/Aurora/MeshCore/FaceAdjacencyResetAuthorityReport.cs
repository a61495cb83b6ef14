/*
 * Plain record of an authority mesh's validity and counts and of whether preview, edge and
 * one-ring data are FAM-owned. It also records which structures were built from that mesh and
 * whether legacy fallbacks exist. Values are set only through internal setters.
 */
using System.Collections.Generic;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyResetAuthorityReport
    {
        public bool Activated { get; internal set; }
        public string Source { get; internal set; }

        public bool AuthorityMeshValid { get; internal set; }
        public int AuthorityMeshVertexCount { get; internal set; }
        public int AuthorityMeshFaceCount { get; internal set; }

        public bool PreviewOwnedByFAM { get; internal set; }
        public bool EdgeOwnedByFAM { get; internal set; }
        public bool OneRingOwnedByFAM { get; internal set; }

        public bool SpatialHashBuiltFromAuthorityMesh { get; internal set; }
        public bool PainterlyMeshBuiltFromAuthorityMesh { get; internal set; }
        public bool BorderRangeBuiltFromAuthorityMesh { get; internal set; }

        public bool LegacyShadowAvailable { get; internal set; }
        public bool HalfEdgeFallbackAvailable { get; internal set; }

        /// <summary>
        /// AuthorityReady and Reason are not computed from the other flags here; whatever fills the
        /// report sets them.
        /// </summary>
        public bool AuthorityReady { get; internal set; }
        public string Reason { get; internal set; }

        public List<string> Messages { get; } = new List<string>();
    }
}
