/// <summary>
/// The screens under the UIManager root; each UIScreen names its own.
/// </summary>
public enum UIScreenType
{
    MainMenu,
    LevelSelection,
    GunSelection,
    Setting,
    Store,
    Loading
}
