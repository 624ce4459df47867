/*
 * Renders an accessibility settings form over a private copy of the service's current settings.
 * Text size and contrast are segmented button groups, five boolean options are switch buttons, and
 * palette, cursor size and screen-reader verbosity are selects. Every control routes its change
 * through Set, which edits the local copy, hands a fresh clone to the service's SaveAsync and
 * re-renders. The copy is taken once in OnInitialized, and the panel does not subscribe to
 * OnChanged. A save that throws shows an alert row below the controls.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MelnoLia.Accessibility.Services;
using MelnoLia.Auth.Models;

namespace MelnoLia.Accessibility.Components;

public class AccessibilitySettingsPanel : ComponentBase
{
    /// <summary>
    /// Filled by dependency injection before OnInitialized runs; null! only silences the nullable
    /// warning until then.
    /// </summary>
    [Inject] private IAccessibilityService A11y { get; set; } = null!;
    /// <summary>
    /// The panel's own working copy. It is never the same instance as A11y.Current, because
    /// OnInitialized copies Current into it and Set passes the service a clone.
    /// </summary>
    private AccessibilitySettings _settings = new();
    /// <summary>
    /// Set when the last SaveAsync threw, cleared at the start of each Set call, and rendered as
    /// the alert paragraph.
    /// </summary>
    private bool _error;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "a11y-panel");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "a11y-row");
        builder.AddMarkupContent(4, "<label>Text size</label>\n        ");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "a11y-seg");
        builder.AddAttribute(7, "role", "radiogroup");
        builder.AddAttribute(8, "aria-label", "Text size");
        // Each iteration reuses sequence numbers 9 to 14, which Blazor's diff accepts for loop
        // output. The click lambda captures the per-iteration scale, so the S button always sets
        // Small.
        foreach (var (scale, label) in new[] {
            (TextScale.Small, "S"), (TextScale.Medium, "M"),
            (TextScale.Large, "L"), (TextScale.ExtraLarge, "XL") })
        {
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "type", "button");
            // Only the button matching the stored value gets class on and aria-pressed true; the
            // rest get an empty class and false.
            builder.AddAttribute(11, "class", _settings.TextScale == scale ? "on" : "");
            builder.AddAttribute(12, "aria-pressed", _settings.TextScale == scale ? "true" : "false");
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(
                this, () => Set(x => x.TextScale = scale)));
            builder.AddContent(14, label);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(15, "\n\n    ");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "a11y-row");
        builder.AddMarkupContent(18, "<label>Contrast</label>\n        ");
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "a11y-seg");
        builder.AddAttribute(21, "role", "radiogroup");
        builder.AddAttribute(22, "aria-label", "Contrast");
        // Same pattern as the text-size group, numbered 23 to 28. The level chosen here is what
        // the JS applier later maps to high, max or no value.
        foreach (var (lvl, label) in new[] {
            (ContrastLevel.Standard, "Standard"), (ContrastLevel.High, "High"),
            (ContrastLevel.Max, "Max") })
        {
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "type", "button");
            builder.AddAttribute(25, "class", _settings.Contrast == lvl ? "on" : "");
            builder.AddAttribute(26, "aria-pressed", _settings.Contrast == lvl ? "true" : "false");
            builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(
                this, () => Set(x => x.Contrast = lvl)));
            builder.AddContent(28, label);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(29, "\n\n    ");

        // Each Toggle call returns a RenderFragment added at its own sequence number. The current
        // value is read now, at render time, and the setter lambda writes straight into _settings.
        builder.AddContent(30, Toggle("Reduce motion", "toggle-motion", _settings.ReduceMotion, v => _settings.ReduceMotion = v));
        builder.AddMarkupContent(31, "\n    ");
        builder.AddContent(32, Toggle("Dyslexia-friendly font", "toggle-dyslexia", _settings.DyslexiaFont, v => _settings.DyslexiaFont = v));
        builder.AddMarkupContent(33, "\n    ");
        builder.AddContent(34, Toggle("Underline all links", "toggle-links", _settings.UnderlineLinks, v => _settings.UnderlineLinks = v));
        builder.AddMarkupContent(35, "\n    ");
        builder.AddContent(36, Toggle("Larger focus rings", "toggle-focus", _settings.LargerFocusRings, v => _settings.LargerFocusRings = v));
        builder.AddMarkupContent(37, "\n    ");
        builder.AddContent(38, Toggle("Keyboard shortcut hints", "toggle-keyboard", _settings.KeyboardHints,
            v => _settings.KeyboardHints = v));
        builder.AddMarkupContent(39, "\n\n    ");

        builder.OpenElement(40, "div");
        builder.AddAttribute(41, "class", "a11y-row");
        builder.AddMarkupContent(42, "<label>Colour-blind palette</label>\n        ");
        builder.OpenElement(43, "select");
        // OnPalette is an async void method, so the EventCallback treats the handler as finished
        // as soon as it returns, before the save completes. The explicit StateHasChanged in Set
        // covers the later update.
        builder.AddAttribute(44, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPalette));
        builder.AddAttribute(45, "aria-label", "Colour-blind palette");
        foreach (var p in Enum.GetValues<ColorBlindPalette>())
        {
            builder.OpenElement(46, "option");
            // The option value is the enum member's name, which OnPalette parses back with
            // Enum.Parse, so the rendered text and the parse stay in step.
            builder.AddAttribute(47, "value", p);
            // Blazor writes a bool attribute only when it is true, so only the matching option
            // carries selected.
            builder.AddAttribute(48, "selected", _settings.ColorBlindPalette == p);
            builder.AddContent(49, p);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(50, "\n\n    ");

        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "a11y-row");
        builder.AddMarkupContent(53, "<label>Cursor size</label>\n        ");
        builder.OpenElement(54, "select");
        builder.AddAttribute(55, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnCursor));
        builder.AddAttribute(56, "aria-label", "Cursor size");
        foreach (var c in Enum.GetValues<CursorSize>())
        {
            builder.OpenElement(57, "option");
            builder.AddAttribute(58, "value", c);
            builder.AddAttribute(59, "selected", _settings.CursorSize == c);
            builder.AddContent(60, c);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(61, "\n\n    ");

        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "a11y-row");
        builder.AddMarkupContent(64, "<label>Screen-reader announcements</label>\n        ");
        builder.OpenElement(65, "select");
        builder.AddAttribute(66, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnVerbosity));
        builder.AddAttribute(67, "aria-label", "Screen reader verbosity");
        foreach (var v in Enum.GetValues<ScreenReaderVerbosity>())
        {
            builder.OpenElement(68, "option");
            builder.AddAttribute(69, "value", v);
            builder.AddAttribute(70, "selected", _settings.ScreenReaderVerbosity == v);
            builder.AddContent(71, v);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // The alert sits inside the panel's outer div after the last control; role alert makes
        // screen readers announce it.
        if (_error)
        {
            builder.AddMarkupContent(72,
                "<p class=\"a11y-error\" role=\"alert\">Couldn't save — your change is applied here and we'll retry.</p>");
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Takes a copy of whatever Current holds at this moment. If InitializeAsync has not finished
    /// yet, that may still be the service's default new() object.
    /// </summary>
    protected override void OnInitialized()
    {
        _settings = Clone(A11y.Current);
    }

    /// <summary>
    /// Builds one labelled switch row whose sequence numbers start again at 0, because each
    /// fragment is its own region. value is the state at render time, and setter writes into
    /// _settings.
    /// </summary>
    private RenderFragment Toggle(string label, string testId, bool value,
                                  Action<bool> setter) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "a11y-row");
        builder.OpenElement(2, "label");
        builder.AddContent(3, label);
        builder.CloseElement();
        builder.OpenElement(4, "button");
        builder.AddAttribute(5, "type", "button");
        builder.AddAttribute(6, "class", "a11y-toggle " + (value ? "on" : ""));
        builder.AddAttribute(7, "data-testid", testId);
        builder.AddAttribute(8, "role", "switch");
        builder.AddAttribute(9, "aria-checked", value ? "true" : "false");
        // A click passes !value to setter, so the switch flips relative to what was rendered.
        // Set's mutate argument is ignored here because setter already targets _settings.
        builder.AddAttribute(10, "onclick",
            EventCallback.Factory.Create(
                this, () => Set(_ => setter(!value))));
        builder.CloseElement();
        builder.CloseElement();
    };

    /// <summary>
    /// e.Value is the chosen option's value string. The parse runs inside mutate, which Set calls
    /// before its try, so a parse failure is not caught there and does not set _error.
    /// </summary>
    private async void OnPalette(ChangeEventArgs e) => await Set(x =>
        x.ColorBlindPalette = Enum.Parse<ColorBlindPalette>(e.Value!.ToString()!));

    /// <summary>
    /// Same shape as OnPalette, parsing the option name into a CursorSize.
    /// </summary>
    private async void OnCursor(ChangeEventArgs e) => await Set(x =>
        x.CursorSize = Enum.Parse<CursorSize>(e.Value!.ToString()!));

    /// <summary>
    /// Same shape as OnPalette, parsing the option name into a ScreenReaderVerbosity.
    /// </summary>
    private async void OnVerbosity(ChangeEventArgs e) => await Set(x =>
        x.ScreenReaderVerbosity = Enum.Parse<ScreenReaderVerbosity>(e.Value!.ToString()!));

    /// <summary>
    /// Mutate the local copy, then save a clone of it (which applies, caches
    /// and notifies). A11y.Current is never mutated directly.
    /// </summary>
    private async Task Set(Action<AccessibilitySettings> mutate)
    {
        // The local copy changes first, so the panel shows the new choice even if the save below
        // throws.
        mutate(_settings);
        // Cleared before each attempt so that an earlier failure message disappears once a later
        // save succeeds.
        _error = false;
        // A fresh clone becomes the service's Current, so later edits to _settings cannot alter it
        // before they are saved. SaveAsync writes the cache, applies, notifies and then writes to
        // the server. An exception from any step it does not swallow is caught here.
        try { await A11y.SaveAsync(Clone(_settings)); }
        catch { _error = true; }
        // Re-renders after the await so that the error row and the control states reflect the
        // finished save.
        StateHasChanged();
    }

    /// <summary>
    /// Copies ten settings plus LastUpdated by hand. A property added to AccessibilitySettings must
    /// be listed here, or every clone drops it back to its default.
    /// </summary>
    private static AccessibilitySettings Clone(AccessibilitySettings s) => new()
    {
        TextScale = s.TextScale, Contrast = s.Contrast, ReduceMotion = s.ReduceMotion,
        DyslexiaFont = s.DyslexiaFont, UnderlineLinks = s.UnderlineLinks,
        LargerFocusRings = s.LargerFocusRings, ColorBlindPalette = s.ColorBlindPalette,
        CursorSize = s.CursorSize, KeyboardHints = s.KeyboardHints,
        ScreenReaderVerbosity = s.ScreenReaderVerbosity, LastUpdated = s.LastUpdated
    };
}
