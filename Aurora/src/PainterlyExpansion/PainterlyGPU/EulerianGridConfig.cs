using PainterlyExpansion.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    // Parameters of the dense Eulerian grid, passed by value to EulerianKernels.
    public struct EulerianGridConfig
    {
        public Vector3 Origin;
        public int DimX;
        public int DimY;
        public int DimZ;
        public float CellSize;
        public float InvCellSize;
        public float TargetCountPerCell;
        public float PressureGain;
        public float GradientGain;
        public float VertexStrength;
        public int BlurIterations;
        public int HaloDilations;
        public float ActiveThreshold;
    }

    // Parameters of the sparse (4x4x4 brick) Eulerian grid, passed by value to EulerianSparseKernels.
    public struct EulerianSparseGridConfig
    {
        public const int HashEmpty = -1;   // hash slot holds no brick
        public const int HashLocked = -2;  // hash slot claimed, brick index not yet written
        public const int TagSolve = 1;
        public const int TagActive = 2;

        public Vector3 Origin;
        public float CellSize;
        public float InvCellSize;
        public float TargetCountPerCell;
        public float PressureGain;
        public float GradientGain;
        public float VertexStrength;
        public int BlurIterations;
        public int HaloDilations;
        public float ActiveThreshold;
        public int maxBricks;
        public int hashCapacity;
    }
}
