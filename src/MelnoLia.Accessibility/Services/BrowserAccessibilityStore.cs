/*
 * Persists settings in two places: browser localStorage under one fixed key, through JS interop,
 * and an api/accessibility endpoint, through the injected HttpClient. Both sides use web JSON
 * defaults, so the cached and server copies share one shape. Reads return null when nothing is
 * stored. A failed server write throws to the caller.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.JSInterop;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public class BrowserAccessibilityStore : IAccessibilityStore
{
    private const string CacheKey = "silver_a11y_prefs";
    private readonly IJSRuntime _js;
    private readonly HttpClient _http;

    // Web defaults: camel-case property names, case-insensitive matching.
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    public BrowserAccessibilityStore(IJSRuntime js, HttpClient http)
    {
        _js = js;
        _http = http;
    }

    public async Task<AccessibilitySettings?> ReadCacheAsync()
    {
        // A missing key comes back as null, and an empty string also counts as no cache. Malformed
        // JSON makes Deserialize throw to the caller.
        var json = await _js.InvokeAsync<string?>("localStorage.getItem", CacheKey);
        return string.IsNullOrEmpty(json)
            ? null
            : JsonSerializer.Deserialize<AccessibilitySettings>(json, Json);
    }

    public async Task WriteCacheAsync(AccessibilitySettings settings)
    {
        var json = JsonSerializer.Serialize(settings, Json);
        await _js.InvokeVoidAsync("localStorage.setItem", CacheKey, json);
    }

    public async Task<AccessibilitySettings?> ReadRemoteAsync()
    {
        var response = await _http.GetAsync("api/accessibility");
        // Any non-success status, such as a 404, is treated as nothing saved rather than as an
        // error.
        if (!response.IsSuccessStatusCode) return null;
        return await response.Content.ReadFromJsonAsync<AccessibilitySettings>(Json);
    }

    public async Task WriteRemoteAsync(AccessibilitySettings settings)
    {
        var response = await _http.PutAsJsonAsync("api/accessibility", settings, Json);
        // A failed PUT throws HttpRequestException, which AccessibilityService.SaveAsync passes on
        // to the panel's catch.
        response.EnsureSuccessStatusCode();
    }
}
