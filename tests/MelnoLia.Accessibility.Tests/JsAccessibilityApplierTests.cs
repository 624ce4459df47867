/*
 * Checks the map the applier sends to silverAccessibility.apply: exactly eight data-a11y- entries,
 * a short code for each non-default enum, a fixed word for each true flag, and null for defaults
 * other than text scale.
 */
using Microsoft.Extensions.DependencyInjection;
using MelnoLia.Accessibility.Services;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Tests;

public class JsAccessibilityApplierTests : HostContext
{
    /// <summary>
    /// Apply returns values in this order, which the expected arrays follow.
    /// </summary>
    private static readonly string[] Names =
        { "text", "contrast", "motion", "dyslexia", "links", "focus", "palette", "cursor" };

    private async Task<string?[]> Apply(AccessibilitySettings settings)
    {
        await Services.GetRequiredService<IAccessibilityApplier>().ApplyAsync(settings);
        var values = Applied.Last();
        // The count check fails the test if any attribute beyond these eight is sent.
        Assert.Equal(Names.Length, values.Count);
        return Names.Select(n => values["data-a11y-" + n]).ToArray();
    }

    [Fact]
    public async Task DefaultSettingsGiveMediumTextAndNothingElse()
    {
        // Medium text still gives 'm', while every other default is null.
        Assert.Equal(new[] { "m", null, null, null, null, null, null, null }, await Apply(new AccessibilitySettings()));
    }

    [Theory]
    [InlineData(TextScale.Small, ContrastLevel.High, ColorBlindPalette.Deuteranopia, CursorSize.Large, "s", "high", "deuter", "large")]
    [InlineData(TextScale.ExtraLarge, ContrastLevel.Max, ColorBlindPalette.Tritanopia, CursorSize.ExtraLarge, "xl", "max", "tritan", "xl")]
    public async Task OtherValuesGiveTheirShortNames(TextScale text, ContrastLevel contrast, ColorBlindPalette palette,
        CursorSize cursor, string textValue, string contrastValue, string paletteValue, string cursorValue)
    {
        var values = await Apply(new AccessibilitySettings
        {
            TextScale = text, Contrast = contrast, ColorBlindPalette = palette, CursorSize = cursor,
            ReduceMotion = true, DyslexiaFont = true, UnderlineLinks = true, LargerFocusRings = true
        });

        // True flags give reduce, on, underline and large; for example, ExtraLarge text and cursor
        // both become 'xl'.
        Assert.Equal(new[] { textValue, contrastValue, "reduce", "on", "underline", "large", paletteValue, cursorValue }, values);
    }
}
