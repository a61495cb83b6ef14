// Stands in for ghgl's GLShaderComponentBase and GLSLViewModel (the GLSL viewport component: shader code, uniforms,
// streamed meshes). It keeps what the component gives it; there is no OpenGL context here, so nothing is drawn.
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;

namespace ghgl
{
    public abstract class GLShaderComponentBase : GH_Component
    {
        protected GLShaderComponentBase(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
        }

        protected readonly GLSLViewModel _model = new GLSLViewModel();

        /// <summary>Makes the viewport's GL context current; there is none here.</summary>
        public static bool ActivateGlContext() => false;
    }

    public class GLSLViewModel
    {
        public string VertexShaderCode { get; set; } = string.Empty;
        public string FragmentShaderCode { get; set; } = string.Empty;
        public string GeometryShaderCode { get; set; } = string.Empty;
        public string TessellationControlCode { get; set; } = string.Empty;
        public string TessellationEvalualtionCode { get; set; } = string.Empty;
        public string TransformFeedbackShaderCode { get; set; } = string.Empty;
        public uint DrawMode { get; set; }
        public bool DepthTestingEnabled { get; set; }
        public bool DepthWritingEnabled { get; set; }

        private readonly Dictionary<int, UniformsAndAttributes> _perIteration = new Dictionary<int, UniformsAndAttributes>();

        /// <summary>The uniforms and streamed meshes of one draw iteration.</summary>
        public UniformsAndAttributes GetUniformsAndAttributes(int iteration)
        {
            if (!_perIteration.TryGetValue(iteration, out var ua))
                _perIteration[iteration] = ua = new UniformsAndAttributes();
            return ua;
        }

        public class UniformsAndAttributes
        {
            public Dictionary<string, Array> Uniforms { get; } = new Dictionary<string, Array>();
            public List<StreamMeshData> StreamMeshes { get; } = new List<StreamMeshData>();

            public void AddUniform<T>(string name, T[] values) => Uniforms[name] = values;

            public void AddStreamMesh(StreamMeshData stream)
            {
                if (stream != null && !StreamMeshes.Contains(stream)) StreamMeshes.Add(stream);
            }
        }

        /// <summary>A mesh streamed to the shader as flat position/normal/color arrays, or from external GL buffers.</summary>
        public class StreamMeshData
        {
            public StreamMeshData(int vertexCount, int indexCount)
            {
                VertexCount = vertexCount;
                IndexCount = indexCount;
            }

            public int VertexCount { get; }
            public int IndexCount { get; }
            public float[] Positions { get; set; }
            public float[] Normals { get; set; }
            public float[] Colors { get; set; }
            public int[] Indices { get; set; }
            public bool PositionsDirty { get; set; }
            public bool NormalsDirty { get; set; }
            public bool ColorsDirty { get; set; }
            public bool Visible { get; set; } = true;
            public uint DrawModeOverride { get; set; }
            public int PassId { get; set; }
            public bool? DepthTestingOverride { get; set; }
            public bool? DepthWritingOverride { get; set; }
            public float? LineWidthOverride { get; set; }
            public int DrawVertexCount { get; set; }
            public int DrawIndexCount { get; set; }
            /// <summary>Called just before the stream is drawn.</summary>
            public Action<StreamMeshData> PrepareForDraw { get; set; }
            public uint VertexVbo { get; set; }
            public uint NormalVbo { get; set; }
            public uint ColorVbo { get; set; }
            public uint TriangleIndexBuffer { get; set; }
            public uint ExternalVertexVbo { get; set; }
            public uint ExternalNormalVbo { get; set; }
            public uint ExternalColorVbo { get; set; }
            public uint ExternalTriangleIndexBuffer { get; set; }

            public bool HasAnyExternalGlBuffer =>
                ExternalVertexVbo != 0 || ExternalNormalVbo != 0 || ExternalColorVbo != 0 || ExternalTriangleIndexBuffer != 0;

            public void ClearExternalGlBuffers()
            {
                ExternalVertexVbo = ExternalNormalVbo = ExternalColorVbo = ExternalTriangleIndexBuffer = 0;
            }
        }
    }
}
