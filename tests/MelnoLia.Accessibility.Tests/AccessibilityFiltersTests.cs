/*
 * Checks that AccessibilityFilters renders exactly three filter elements with the deuteranopia,
 * protanopia and tritanopia ids, in that order.
 */
using Bunit;
using MelnoLia.Accessibility.Components;

namespace MelnoLia.Accessibility.Tests;

public class AccessibilityFiltersTests : BunitContext
{
    [Fact]
    public void RendersTheColourBlindFilters()
    {
        var cut = Render<AccessibilityFilters>();

        Assert.Equal(new[] { "a11y-deuter", "a11y-protan", "a11y-tritan" }, cut.FindAll("filter").Select(f => f.Id));
    }
}
