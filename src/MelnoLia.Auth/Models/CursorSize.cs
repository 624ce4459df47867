/*
 * Cursor sizes from smallest up; Normal is the default.
 */
namespace MelnoLia.Auth.Models;

public enum CursorSize { Normal, Large, ExtraLarge }
