/*
 * Alpha, beta and gamma as non-nullable doubles, each 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DeviceMotionAlphaBetaGamma
    {
        public double Alpha { get; set; }
        public double Beta { get; set; }
        public double Gamma { get; set; }
    }
}
