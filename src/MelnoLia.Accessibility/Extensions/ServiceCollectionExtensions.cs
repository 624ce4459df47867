using Microsoft.Extensions.DependencyInjection;
using MelnoLia.Accessibility.Services;

namespace MelnoLia.Accessibility.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Register accessibility services. The host app must also register an
    /// HttpClient (used for server persistence).
    /// </summary>
    public static IServiceCollection AddMelnoLiaAccessibility(this IServiceCollection services)
    {
        // Scoped because the store and applier depend on IJSRuntime; each scope gets one service
        // whose Current and OnChanged its components share.
        services.AddScoped<IAccessibilityStore, BrowserAccessibilityStore>();
        services.AddScoped<IAccessibilityApplier, JsAccessibilityApplier>();
        services.AddScoped<IAccessibilityService, AccessibilityService>();
        return services;
    }
}
