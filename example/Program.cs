/*
 * Runs the example app with interactive server Razor components, the accessibility services, and
 * in-memory api/accessibility endpoints where GET returns the last PUT body or 404.
 */
using Microsoft.AspNetCore.Components;
using MelnoLia.Accessibility.Example.Components;
using MelnoLia.Accessibility.Extensions;
using MelnoLia.Stubs;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
// The client's base is the app's own URI, so relative api/accessibility calls reach the endpoints
// mapped below.
builder.Services.AddScoped(sp => new HttpClient
{
    BaseAddress = new Uri(sp.GetRequiredService<NavigationManager>().BaseUri)
});
builder.Services.AddMelnoLiaAccessibility();

var app = builder.Build();

app.MapAccessibilityServerStub();
app.MapStaticAssets();
app.UseAntiforgery();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
