/// <summary>
/// Version text held as a const, which is inlined into callers when they compile.
/// </summary>
public static class GameConstants {
    public const string VersionNumber = "1.0.0.1";
}
