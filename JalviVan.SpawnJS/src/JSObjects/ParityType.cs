/*
 * Lists the parity choices: None, Even or Odd.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum ParityType
    {
        None,
        Even,
        Odd,
    }
}
