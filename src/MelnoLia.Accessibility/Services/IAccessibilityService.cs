/*
 * Contract for session accessibility state: current value, change event, load, reapply and save.
 */
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public interface IAccessibilityService
{
    AccessibilitySettings Current { get; }
    event Action? OnChanged;
    Task InitializeAsync();
    Task ApplyAsync();
    Task SaveAsync(AccessibilitySettings settings);
}
