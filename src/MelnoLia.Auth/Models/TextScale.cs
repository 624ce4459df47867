/*
 * Text scale steps; settings default to Medium, not zero-valued Small.
 */
namespace MelnoLia.Auth.Models;

public enum TextScale { Small, Medium, Large, ExtraLarge }
