/*
 * Encode-into result counts. Read and Wrtitten are both ints that are 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodeIntoProgress
    {
        public int Read { get; set; }
        public int Wrtitten { get; set; }
    }
}
