/// <summary>
/// Screen kinds, with Intro at zero as the default value.
/// </summary>
public enum ScreenKind
{
  Intro,
  Menu,
  Game,
  MainMenu,
  Story,
}
