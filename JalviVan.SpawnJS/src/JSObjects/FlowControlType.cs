/*
 * Two-member enum, None with value 0 and Hardware with value 1, in declaration order.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum FlowControlType
    {
        None,
        Hardware,
    }
}
