/// <summary>
/// Named states, with None at zero as the default value.
/// </summary>
public enum AtmosphereState
{
    None,
    Loading,
    Running,
    DrizzyPause,
    Briefing,
    BriefingIdle,
    Story,
    Finished,
    GameOver,
    GameOverEntry,
    Victory,
    VictoryEntry,
    Defeat,
}
