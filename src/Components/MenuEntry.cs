/// <summary>
/// A language of the language list.
/// </summary>
public sealed class MenuEntry
{
    /// <summary>
    /// The name of the language
    /// </summary>
    public string Label;

    /// <summary>
    /// Whether the language is bundled with the game (else it lies in the language folder)
    /// </summary>
    public bool IsBundled;

    /// <summary>
    /// The picture of the language's name, shown in the language menu
    /// </summary>
    public PixelGrid Widget;

    /// <summary>
    /// Creates a language entry.
    /// </summary>
    /// <param name="label">the name of the language</param>
    /// <param name="isBundled">whether the language is bundled with the game</param>
    public MenuEntry(string label, bool isBundled)
    {
        // Widget is not set here, so a new entry has a null picture until one is assigned.
        IsBundled = isBundled;
        Label = label;
    }
}
