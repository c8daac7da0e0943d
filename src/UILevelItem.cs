/*
 * Makes a button stand for one 1-based level; a tap stores its index in UILevelSelection and
 * highlights it.
 */
using Zalrotro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UILevelItem : MonoBehaviour
{
    [SerializeField] int levelIndex;
    Button btn_Level;
    UILevelSelection levelSelection;

    private void Awake()
    {
        levelSelection = FindObjectOfType<UILevelSelection>();

        btn_Level = GetComponent<Button>();

        btn_Level.onClick.AddListener(OnLevel);
    }

    private void Start()
    {
        // Level 1 is unlocked on every Start by writing 1 to its level key.
        if (levelIndex.Equals(1))
            GameConfiguration.Instance.SetGameIntPrefsValue(GameConfiguration.Instance.gameLevelKey + levelIndex, 1);
    }

    public int GetLevelIndex()
    {
        return levelIndex;
    }

    void OnLevel()
    {
        levelSelection.SetSelectedLevelIndex(levelIndex);
        levelSelection.UpdateSprite(levelIndex);
    }
}
