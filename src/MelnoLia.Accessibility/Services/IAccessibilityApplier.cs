/*
 * Contract for pushing a settings object onto the rendered page.
 */
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public interface IAccessibilityApplier
{
    Task ApplyAsync(AccessibilitySettings settings);
}
