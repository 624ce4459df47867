/*
 * Verbosity levels; settings default to Standard, not zero-valued Minimal.
 */
namespace MelnoLia.Auth.Models;

public enum ScreenReaderVerbosity { Minimal, Standard, Verbose }
