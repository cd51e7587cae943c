/// <summary>
/// Keys into GameText.Labels; its one member has the value zero.
/// </summary>
public enum LabelText {
    VersionNumberString,
}
