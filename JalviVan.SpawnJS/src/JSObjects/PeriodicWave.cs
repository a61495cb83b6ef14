/*
 * Wraps a JS PeriodicWave; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class PeriodicWave : SpawnJSObject
    {
        public PeriodicWave(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
