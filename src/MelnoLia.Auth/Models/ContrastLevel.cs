/*
 * Contrast levels; Standard is the zero value and default.
 */
namespace MelnoLia.Auth.Models;

public enum ContrastLevel { Standard, High, Max }
