namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class JWK
    {
        public string? KeyType { get; set; }
        public string? Use { get; set; }
        public string[]? KeyOps { get; set; }
        public string? Alg { get; set; }
        public string? KId { get; set; }
        public string? X5u { get; set; }
        public string[]? X5c { get; set; }
        public string[]? X5t { get; set; }
    }
}
