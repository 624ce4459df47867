/*
 * Holds one user's accessibility preferences: text defaults to Medium and verbosity to Standard,
 * while other fields take their type's zero value (Standard contrast, None palette, Normal cursor,
 * false flags, null LastUpdated).
 */
namespace MelnoLia.Auth.Models;

public class AccessibilitySettings
{
    public TextScale TextScale { get; set; } = TextScale.Medium;
    public ContrastLevel Contrast { get; set; }
    public bool ReduceMotion { get; set; }
    public bool DyslexiaFont { get; set; }
    public bool UnderlineLinks { get; set; }
    public bool LargerFocusRings { get; set; }
    public ColorBlindPalette ColorBlindPalette { get; set; }
    public CursorSize CursorSize { get; set; }
    public bool KeyboardHints { get; set; }
    public ScreenReaderVerbosity ScreenReaderVerbosity { get; set; } = ScreenReaderVerbosity.Standard;
    public DateTime? LastUpdated { get; set; }
}
