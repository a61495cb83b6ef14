namespace JalviVan.SpawnJS.Toolbox
{
    /// <summary>
    /// beforeunload event
    /// </summary>
    public partial class OnBeforeUnloadEvent
    {
        /// <summary>
        /// Confirmation text
        /// </summary>
        public string? ConfirmationText { get; set; }
    }
}
