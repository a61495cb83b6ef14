/*
 * Provides constructors that set Name to "PBKDF2" and can also set the salt; a new instance still
 * has Iterations at 0 until it is set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public partial class Pbkdf2Params
    {
        public Pbkdf2Params() => Name = "PBKDF2";

        public Pbkdf2Params(Union<ArrayBuffer, TypedArray, DataView, byte[]> salt) : this() => Salt = salt;
    }
}
