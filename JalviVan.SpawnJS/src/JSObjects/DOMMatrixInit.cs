/*
 * 4×4 matrix init. Every element and Is2D are non-nullable, so a new instance is all zeros with
 * Is2D false, not an identity matrix. Set M11, M22, M33 and M44 to 1 for identity.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DOMMatrixInit
    {
        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M13 { get; set; }
        public double M14 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double M23 { get; set; }
        public double M24 { get; set; }
        public double M31 { get; set; }
        public double M32 { get; set; }
        public double M33 { get; set; }
        public double M34 { get; set; }
        public double M41 { get; set; }
        public double M42 { get; set; }
        public double M43 { get; set; }
        public double M44 { get; set; }
        public bool Is2D { get; set; }
    }
}
