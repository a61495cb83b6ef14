/*
 * Wraps a JS RTCCertificate; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class RTCCertificate : SpawnJSObject
    {
        public RTCCertificate(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
