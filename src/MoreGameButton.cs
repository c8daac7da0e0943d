using UnityEngine;

/// <summary>
/// Opens the page with the maker's other games.
/// </summary>
public class MoreGameButton : MonoBehaviour
{
    [SerializeField]
    private string link_MoreGames;

    public void OpenMoreGame()
    {
        Application.OpenURL(link_MoreGames);
    }
}
