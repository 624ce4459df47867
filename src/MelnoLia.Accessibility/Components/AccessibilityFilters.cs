/*
 * Emits a fixed, hidden SVG block holding three feColorMatrix filters with the ids a11y-deuter,
 * a11y-protan and a11y-tritan. Those suffixes match the data-a11y-palette values the JS applier
 * sends. The zero-size absolute positioning keeps the SVG from taking any layout space.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MelnoLia.Accessibility.Components;

public class AccessibilityFilters : ComponentBase
{
    private const string Markup =
        "<svg aria-hidden=\"true\" focusable=\"false\" style=\"position:absolute;width:0;height:0;overflow:hidden\"><defs>" +
        "<filter id=\"a11y-deuter\"><feColorMatrix type=\"matrix\" values=\"0.8 0.2 0 0 0  0.258 0.742 0 0 0  0 0.142 0.858 0 0  0 0 0 1 0\"></feColorMatrix></filter>\n        " +
        "<filter id=\"a11y-protan\"><feColorMatrix type=\"matrix\" values=\"0.817 0.183 0 0 0  0.333 0.667 0 0 0  0 0.125 0.875 0 0  0 0 0 1 0\"></feColorMatrix></filter>\n        " +
        "<filter id=\"a11y-tritan\"><feColorMatrix type=\"matrix\" values=\"0.967 0.033 0 0 0  0 0.733 0.267 0 0  0 0.183 0.817 0 0  0 0 0 1 0\"></feColorMatrix></filter>" +
        "</defs></svg>";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The whole block goes in as one raw markup frame with a constant sequence number.
        builder.AddMarkupContent(0, Markup);
    }
}
