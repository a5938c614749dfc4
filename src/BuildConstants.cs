/*
 * Holds the build's metadata as compile-time constants. Release type, platform, architecture and
 * distribution are each fixed to one member of their own enum, and the build timestamp is kept as
 * a value built from a raw tick count.
 */
using System;

public static class BuildConstants
{
    public const string version = "0.0.0.3";

    public enum ReleaseType
    {
        None,
        Alpha
    }
    public const ReleaseType releaseType = ReleaseType.Alpha;

    public enum Platform
    {
        None,
        macOS,
        PC,
        Linux,
        Android
    }
    public const Platform platform = Platform.Android;

    public enum Architecture
    {
        None,
        macOS,
        Windows_x86,
        Linux_x64,
        Android
    }

    public const Architecture architecture = Architecture.Android;

    public enum Distribution
    {
        None
    }
    public const Distribution distribution = Distribution.None;

    /// <summary>
    /// DateTime cannot be declared const in C#, so the timestamp is a static readonly field built
    /// once from a tick count of 100-nanosecond intervals.
    /// </summary>
    public static readonly DateTime buildDate = new DateTime(638317294182373990);
}
