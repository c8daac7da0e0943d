using UnityEngine.UI;

/// <summary>
/// A button of a screen and the screen it opens.
/// </summary>
[System.Serializable]
public class NavigationPair
{
    public Button button;
    public UIScreenType screen;
}
