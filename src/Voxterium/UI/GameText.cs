/*
 * Maps LabelText keys to display strings, starting with the version prefix.
 */
using System.Collections.Generic;

public static class GameText {
    public static Dictionary<LabelText, string> Labels = new Dictionary<LabelText, string> {
        { LabelText.VersionNumberString, "VERSION " },
    };
}
