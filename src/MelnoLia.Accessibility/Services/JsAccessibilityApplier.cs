/*
 * Turns a settings object into a map from data-a11y-* attribute names to short strings, then
 * passes it in one interop call to silverAccessibility.apply. Default choices map to null rather
 * than a string. Text size is the exception: it always sends a value, falling back to m.
 */
using Microsoft.JSInterop;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Services;

public class JsAccessibilityApplier : IAccessibilityApplier
{
    private readonly IJSRuntime _js;

    public JsAccessibilityApplier(IJSRuntime js) => _js = js;

    public async Task ApplyAsync(AccessibilitySettings s)
    {
        // Every key is always present, and null stands for no value. For example, Contrast
        // Standard gives data-a11y-contrast null, while Max gives max. Enum values without their
        // own arm fall into the discard arm.
        var values = new Dictionary<string, string?>
        {
            ["data-a11y-text"] = s.TextScale switch
            {
                TextScale.Small => "s",
                TextScale.Large => "l",
                TextScale.ExtraLarge => "xl",
                _ => "m"
            },
            ["data-a11y-contrast"] = s.Contrast switch
            {
                ContrastLevel.High => "high",
                ContrastLevel.Max => "max",
                _ => null
            },
            ["data-a11y-motion"] = s.ReduceMotion ? "reduce" : null,
            ["data-a11y-dyslexia"] = s.DyslexiaFont ? "on" : null,
            ["data-a11y-links"] = s.UnderlineLinks ? "underline" : null,
            ["data-a11y-focus"] = s.LargerFocusRings ? "large" : null,
            ["data-a11y-palette"] = s.ColorBlindPalette switch
            {
                ColorBlindPalette.Deuteranopia => "deuter",
                ColorBlindPalette.Protanopia => "protan",
                ColorBlindPalette.Tritanopia => "tritan",
                _ => null
            },
            ["data-a11y-cursor"] = s.CursorSize switch
            {
                CursorSize.Large => "large",
                CursorSize.ExtraLarge => "xl",
                _ => null
            },
        };
        // The dictionary is serialized into a JSON object for the JS call. The palette values
        // deuter, protan and tritan match the suffixes of the SVG filter ids.
        await _js.InvokeVoidAsync("silverAccessibility.apply", values);
    }
}
