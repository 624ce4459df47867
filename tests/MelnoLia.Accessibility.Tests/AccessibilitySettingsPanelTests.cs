/*
 * Renders the settings panel against the fake server and checks that it shows the current settings
 * as pressed buttons and a selected option, and that each change is saved, cached and applied,
 * even when the save fails.
 */
using System.Net;
using System.Text.Json;
using Bunit;
using MelnoLia.Accessibility.Components;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Tests;

public class AccessibilitySettingsPanelTests : HostContext
{
    [Fact]
    public async Task ShowsTheCurrentSettings()
    {
        Server.Stored = JsonSerializer.Serialize(new AccessibilitySettings
        {
            TextScale = TextScale.Large, Contrast = ContrastLevel.High,
            ColorBlindPalette = ColorBlindPalette.Tritanopia
        }, Json);
        await A11y.InitializeAsync();

        var cut = Render<AccessibilitySettingsPanel>();

        // Only one button per group is marked, L for text and High for contrast, and the class and
        // aria-pressed must agree.
        Assert.Equal(new[] { "L", "High" }, cut.FindAll("button.on").Select(b => b.TextContent));
        Assert.Equal(new[] { "L", "High" }, cut.FindAll("button[aria-pressed=true]").Select(b => b.TextContent));
        Assert.Equal("Tritanopia", cut.Find("select[aria-label='Colour-blind palette'] option[selected]").TextContent);
    }

    [Fact]
    public void EachChangeIsSavedCachedAndApplied()
    {
        var cut = Render<AccessibilitySettingsPanel>();

        // Clicking L must lead to one PUT and one cache write with Large text; WaitForAssertion
        // retries until the apply call with 'l' has arrived.
        cut.FindAll("button").Single(b => b.TextContent == "L").Click();
        cut.WaitForAssertion(() => Assert.Equal("l", Applied.Last()["data-a11y-text"]));
        Assert.Equal(TextScale.Large, Assert.Single(Put).TextScale);
        Assert.Equal(TextScale.Large, Assert.Single(Cached).TextScale);

        cut.Find("select[aria-label='Colour-blind palette']").Change("Protanopia");
        cut.WaitForAssertion(() => Assert.Equal("protan", Applied.Last()["data-a11y-palette"]));
        // The second change keeps the earlier Large text alongside Protanopia, in both the saved
        // and the cached copy.
        Assert.Equal((TextScale.Large, ColorBlindPalette.Protanopia), (Put[1].TextScale, Put[1].ColorBlindPalette));
        Assert.Equal((TextScale.Large, ColorBlindPalette.Protanopia), (Cached[1].TextScale, Cached[1].ColorBlindPalette));
        Assert.Empty(cut.FindAll(".a11y-error"));
    }

    [Fact]
    public void AFailedSaveStillAppliesAndCachesTheChange()
    {
        // A 500 on PUT must show an alert, yet the XL change is still applied and cached.
        Server.PutStatus = HttpStatusCode.InternalServerError;
        var cut = Render<AccessibilitySettingsPanel>();

        cut.FindAll("button").Single(b => b.TextContent == "XL").Click();

        cut.WaitForAssertion(() => cut.Find(".a11y-error[role=alert]"));
        Assert.Equal("xl", Applied.Last()["data-a11y-text"]);
        Assert.Equal(TextScale.ExtraLarge, Assert.Single(Cached).TextScale);
    }
}
