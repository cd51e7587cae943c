/// <summary>
/// An entry of a menu.
/// </summary>
public sealed class MenuEntry
{
    /// <summary>
    /// The label of the entry
    /// </summary>
    public string Label;

    /// <summary>
    /// Whether the entry can be chosen
    /// </summary>
    public bool IsEnabled;

    /// <summary>
    /// The widget drawn for the entry
    /// </summary>
    public PixelGrid Widget;

    /// <summary>
    /// Creates a menu entry.
    /// </summary>
    /// <param name="label">the label of the entry</param>
    /// <param name="isEnabled">whether the entry can be chosen</param>
    public MenuEntry(string label, bool isEnabled)
    {
        IsEnabled = isEnabled;
        Label = label;
    }
}
