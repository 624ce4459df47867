/*
 * Contract for reading and writing settings both in a local cache and on a remote server.
 */
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public interface IAccessibilityStore
{
    Task<AccessibilitySettings?> ReadCacheAsync();
    Task WriteCacheAsync(AccessibilitySettings settings);
    Task<AccessibilitySettings?> ReadRemoteAsync();
    Task WriteRemoteAsync(AccessibilitySettings settings);
}
