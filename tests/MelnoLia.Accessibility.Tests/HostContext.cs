/*
 * Gives derived test classes the host's services with a FakeServer behind the HttpClient and loose
 * JS interop. Applied, Put and Cached decode the recorded apply calls, PUT bodies and cache writes
 * afresh on each read, so a test sees every call made so far.
 */
using System.Text.Json;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using MelnoLia.Accessibility.Extensions;
using MelnoLia.Accessibility.Services;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Tests;

/// <summary>
/// Services as a host registers them: AddMelnoLiaAccessibility and an HttpClient with a
/// BaseAddress. bUnit's JSInterop stands in for localStorage and silverAccessibility.
/// </summary>
public abstract class HostContext : BunitContext
{
    protected static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    protected readonly FakeServer Server = new();

    protected HostContext()
    {
        // Loose mode answers calls with no setup with default values, so a localStorage read with
        // no setup gives null rather than an error.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMelnoLiaAccessibility();
        Services.AddScoped(_ => new HttpClient(Server) { BaseAddress = new Uri("http://host.test/") });
    }

    protected IAccessibilityService A11y => Services.GetRequiredService<IAccessibilityService>();

    /// <summary>
    /// The first argument of each apply call is read as a map from attribute name to value.
    /// </summary>
    protected IReadOnlyList<IDictionary<string, string?>> Applied =>
        JSInterop.Invocations["silverAccessibility.apply"]
            .Select(i => (IDictionary<string, string?>)i.Arguments[0]!).ToList();

    protected IReadOnlyList<AccessibilitySettings> Put =>
        Server.Requests.Where(r => r.Method == HttpMethod.Put)
            .Select(r =>
            {
                Assert.Equal("/api/accessibility", r.Path);
                return JsonSerializer.Deserialize<AccessibilitySettings>(r.Body!, Json)!;
            }).ToList();

    /// <summary>
    /// Each cache write must use the silver_a11y_prefs key; its second argument is the settings
    /// JSON.
    /// </summary>
    protected IReadOnlyList<AccessibilitySettings> Cached =>
        JSInterop.Invocations["localStorage.setItem"]
            .Select(i =>
            {
                Assert.Equal("silver_a11y_prefs", i.Arguments[0]);
                return JsonSerializer.Deserialize<AccessibilitySettings>((string)i.Arguments[1]!, Json)!;
            }).ToList();
}
