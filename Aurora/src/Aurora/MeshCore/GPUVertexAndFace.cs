/*
 * Defines the value-type records that a GPU mesh-adjacency stage works on. A vertex holds
 * position, normals, activity and flag bits. A triangle face holds its vertex indices and the
 * neighbouring face across each edge. A frontier edge names one face edge together with a growth
 * direction. Edge slot 0, 1 or 2 indexes both the vertex triple and the neighbour triple. Each
 * face also packs, in two bits per slot, which edge slot of the neighbour points back at it. The
 * slot accessors throw for any slot outside 0..2.
 */
using System;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.MeshCore
{
    public struct GPUVertex
    {
        public Vector3 Position;
        public Vector3 Normal;
        public Vector3 FrontierNormal;
        public float Activity;
        public ushort Flags;

        public GPUVertex(Vector3 position)
        {
            Position = position;
            Normal = new Vector3(0f, 0f, 0f);
            FrontierNormal = new Vector3(0f, 0f, 0f);
            Activity = 0f;
            Flags = 0;
        }
    }

    public struct GPUFace
    {
        /// <summary>
        /// Real slots are 0..2, so 3 marks an unset entry inside the two-bit packed field.
        /// </summary>
        public const byte InvalidAdjacentEdgeSlot = 3;

        public int3 Vertices;
        /// <summary>
        /// A value of -1 in a slot means there is no neighbour across that edge, which is the
        /// condition IsBoundaryEdge tests.
        /// </summary>
        public int3 AdjacentFaces;
        /// <summary>
        /// Bits 0-1, 2-3 and 4-5 hold the neighbour's slot for edges 0, 1 and 2; the packing
        /// helpers leave the top two bits zero.
        /// </summary>
        public byte AdjacentEdgeSlots;
        public ushort Flags;
        public byte Generation;
        public float Activity;

        public GPUFace(int a, int b, int c)
        {
            Vertices = new int3(a, b, c);
            AdjacentFaces = new int3(-1, -1, -1);
            AdjacentEdgeSlots = PackAdjacentEdgeSlots(InvalidAdjacentEdgeSlot, InvalidAdjacentEdgeSlot, InvalidAdjacentEdgeSlot);
            // A new face starts as Interior with no neighbours, so every edge reads as a boundary
            // edge until adjacency is filled in.
            Flags = (ushort)FaceAdjacencyFaceFlags.Interior;
            Generation = 0;
            Activity = 0f;
        }

        public int GetVertex(int edgeSlot)
        {
            switch (edgeSlot)
            {
                case 0: return Vertices.x;
                case 1: return Vertices.y;
                case 2: return Vertices.z;
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        public void SetVertex(int edgeSlot, int value)
        {
            switch (edgeSlot)
            {
                case 0: Vertices.x = value; break;
                case 1: Vertices.y = value; break;
                case 2: Vertices.z = value; break;
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        public int GetAdjacentFace(int edgeSlot)
        {
            switch (edgeSlot)
            {
                case 0: return AdjacentFaces.x;
                case 1: return AdjacentFaces.y;
                case 2: return AdjacentFaces.z;
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        public void SetAdjacentFace(int edgeSlot, int faceIndex)
        {
            switch (edgeSlot)
            {
                case 0: AdjacentFaces.x = faceIndex; break;
                case 1: AdjacentFaces.y = faceIndex; break;
                case 2: AdjacentFaces.z = faceIndex; break;
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        public byte GetAdjacentEdgeSlot(int edgeSlot)
        {
            if (edgeSlot < 0 || edgeSlot > 2)
                throw new ArgumentOutOfRangeException(nameof(edgeSlot));

            // The field is shifted right by 2*slot and masked to two bits. For example, with
            // AdjacentEdgeSlots = 0b00110110 (54), slot 1 gives (54 >> 2) & 3 = 13 & 3 = 1.
            return (byte)((AdjacentEdgeSlots >> (edgeSlot << 1)) & 3);
        }

        public void SetAdjacentEdgeSlot(int edgeSlot, byte adjacentEdgeSlot)
        {
            if (edgeSlot < 0 || edgeSlot > 2)
                throw new ArgumentOutOfRangeException(nameof(edgeSlot));

            // Clears the two target bits, then ORs in the new value masked to two bits, so a value
            // above 3 wraps instead of spilling into the next slot.
            AdjacentEdgeSlots = (byte)((AdjacentEdgeSlots & ~(3 << (edgeSlot << 1))) | ((adjacentEdgeSlot & 3) << (edgeSlot << 1)));
        }

        public bool IsBoundaryEdge(int edgeSlot)
        {
            return GetAdjacentFace(edgeSlot) < 0;
        }

        public static byte PackAdjacentEdgeSlots(byte edge0, byte edge1, byte edge2)
        {
            // With all three arguments set to 3 this returns 0b00111111 = 63, the all-unset
            // pattern that the constructor stores.
            return (byte)((edge0 & 3) | ((edge1 & 3) << 2) | ((edge2 & 3) << 4));
        }
    }

    public struct FrontierEdge
    {
        public int FaceIndex;
        public byte EdgeSlot;
        public Vector3 GrowthDirection;

        public FrontierEdge(int faceIndex, byte edgeSlot)
        {
            FaceIndex = faceIndex;
            EdgeSlot = edgeSlot;
            GrowthDirection = new Vector3(0f, 0f, 0f);
        }
    }
}
