/*
 * Install prompt result with Outcome and Platform, both nullable strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class InstallPromptResult
    {
        public string? Outcome { get; set; }
        public string? Platform { get; set; }
    }
}
