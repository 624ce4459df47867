/*
 * Holds the session's current settings and coordinates the store with the applier. InitializeAsync
 * shows the cached copy first and then replaces it with the server copy. SaveAsync updates memory,
 * cache and page before sending the settings to the server. OnChanged fires after a server load
 * and after each save, but not after the cache load.
 */
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public class AccessibilityService : IAccessibilityService
{
    private readonly IAccessibilityStore _store;
    private readonly IAccessibilityApplier _applier;

    /// <summary>
    /// Starts as a default object, so callers that read it before InitializeAsync see defaults.
    /// </summary>
    public AccessibilitySettings Current { get; private set; } = new();
    public event Action? OnChanged;

    public AccessibilityService(IAccessibilityStore store, IAccessibilityApplier applier)
    {
        _store = store;
        _applier = applier;
    }

    public async Task InitializeAsync()
    {
        // Apply the cached value quickly so there is no flash of the
        // default appearance, then reconcile with the server copy.
        try
        {
            var cached = await _store.ReadCacheAsync();
            if (cached is not null)
            {
                Current = cached;
                await SafeApplyAsync(cached);
            }
        }
        catch { }

        // This step runs even if the cache step threw. A null or failed remote read leaves the
        // cached settings in place. If WriteCacheAsync throws, Current already holds the server
        // copy, but that copy is neither applied nor announced.
        try
        {
            var remote = await _store.ReadRemoteAsync();
            if (remote is not null)
            {
                Current = remote;
                await _store.WriteCacheAsync(remote);
                await SafeApplyAsync(remote);
                OnChanged?.Invoke();
            }
        }
        catch { }
    }

    public Task ApplyAsync() => SafeApplyAsync(Current);

    public async Task SaveAsync(AccessibilitySettings settings)
    {
        Current = settings;
        await _store.WriteCacheAsync(settings);
        await SafeApplyAsync(settings);
        // Listeners hear about the change before the server write, so the UI updates even when
        // WriteRemoteAsync then throws to the caller.
        OnChanged?.Invoke();
        await _store.WriteRemoteAsync(settings);
    }

    /// <summary>
    /// Applier exceptions are swallowed, so they never stop a load or a save.
    /// </summary>
    private async Task SafeApplyAsync(AccessibilitySettings s)
    {
        try { await _applier.ApplyAsync(s); } catch { }
    }
}
