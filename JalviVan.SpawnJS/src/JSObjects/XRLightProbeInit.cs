/*
 * An optional reflection format string for an XR light probe.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRLightProbeInit
    {
        public string? ReflectionFormat { get; set; }
    }
}
