/*
 * Holds the optional async callbacks of a writable stream sink: Start and Write get the stream
 * controller, and Write and Abort also get a JS value.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class UnderlyingSink
    {
        public FuncCallback<WritableStreamDefaultController, Task>? Start { get; set; }
        public FuncCallback<SpawnJSObject, WritableStreamDefaultController, Task>? Write { get; set; }
        public FuncCallback<Task>? Close { get; set; }
        public FuncCallback<SpawnJSObject, Task>? Abort { get; set; }
    }
}
