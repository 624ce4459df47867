// Stand-in for the MelnoLia server's api/accessibility, compiled into the example app:
// GET answers the settings last stored (404 while there are none), PUT stores the request
// body in memory and answers 204.
namespace MelnoLia.Stubs;

public static class AccessibilityServerStub
{
    private static string? _stored;

    public static IEndpointRouteBuilder MapAccessibilityServerStub(this IEndpointRouteBuilder app)
    {
        app.MapGet("api/accessibility", () =>
            _stored is null ? Results.NotFound() : Results.Content(_stored, "application/json"));
        app.MapPut("api/accessibility", async (HttpRequest request) =>
        {
            _stored = await new StreamReader(request.Body).ReadToEndAsync();
            return Results.NoContent();
        });
        return app;
    }
}
