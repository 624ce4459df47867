/*
 * Palette choices; None is the zero value and so the default.
 */
namespace MelnoLia.Auth.Models;

public enum ColorBlindPalette { None, Deuteranopia, Protanopia, Tritanopia }
