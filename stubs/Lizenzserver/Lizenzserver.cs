// Stands in for the JALROLIA licence server (POST /activate, POST /verify), which cannot be had here.
// It knows no key and always refuses.
namespace JalroLia.Stubs;

public static class Lizenzserver
{
    public static WebApplication Erstellen(string[] args)
    {
        var app = WebApplication.Create(args);
        app.MapPost("/activate", () => Results.NotFound(new { reason = "not_found" }));
        app.MapPost("/verify", () => Results.Ok(new { valid = false, reason = "not_found" }));
        return app;
    }
}
