/*
 * Result screen that shows the level reward, kills and headshots, credits their cash total to the
 * saved balance and routes its buttons to the shared home, restart and next handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameEndScreen : UIBaseGamePlay
{

    [SerializeField]
    private Image screenTittle;

    [SerializeField]
    private Button btn_Restart;

    [SerializeField]
    private Button btn_Home;

    [SerializeField]
    private Button btn_Next;

    [SerializeField]
    private Text valueLevelReward;

    [SerializeField]
    private Text valueTotalKills;

    [SerializeField]
    private Text valueHeadshotsKills;

    [SerializeField]
    private Text valueTotal;

    [SerializeField]
    private GameObject button;

    // Use this for initialization
    private void Start()
    {
        btn_Next.onClick.AddListener(delegate { OnNext(); });
        btn_Restart.onClick.AddListener(delegate { OnRestart(); });
        btn_Home.onClick.AddListener(delegate { OnHome(); });
    }

    public void SetScreenAttributes(Sprite title ,bool isCompleted,int lvlreward, int totalKills, int headshotKills)
    {
        screenTittle.sprite = title;

        valueLevelReward.text = lvlreward.ToString();
        valueTotalKills.text = totalKills.ToString();
        valueHeadshotsKills.text = headshotKills.ToString();
        // Headshots are worth 50 and kills 10 on top of the reward: 100 reward, 3 kills and 1
        // headshot give 100 + 50 + 30 = 180.
        int total = lvlreward + (headshotKills * 50) + (totalKills * 10);
        int currentCash = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey);
        // Each call adds the total to the saved cash again.
        currentCash += total;
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey, currentCash);
        valueTotal.text = total.ToString();

        // For an uncompleted level the extra button is hidden.
        if (!isCompleted)
        {
            button.SetActive(false);
        }
    }


}
