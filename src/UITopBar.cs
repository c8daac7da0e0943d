/*
 * Top bar that shows the saved cash total and has two buttons: one opens the Store screen, the
 * other plays a rewarded video through IntegrationManager. When the video callback reports a
 * completed cash reward, the reward value is added to the cash stored in GameConfiguration and the
 * label is refreshed. Both buttons first play the shared button sound.
 */
using Zalrotro;
using UnityEngine;
using UnityEngine.UI;

public class UITopBar : MonoBehaviour {

    [SerializeField] private Button btn_Store;
    [SerializeField] private Button btn_FreeCash;
    [SerializeField] private Text txt_CashInHand;
    
    void Awake() {
        btn_Store.onClick.AddListener(OnStore);
        btn_FreeCash.onClick.AddListener(OnFreeCash);
    }

    void Start() {
        InitCashInHand();
    }

    void OnStore() {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<UIManager>.Instance.GoToScreen(UIScreenType.Store);
    }

    void OnFreeCash() {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        // Subscribes once however often it is clicked; OnRewardedCallBack removes itself, so the
        // subscription lasts for one callback.
        IntegrationManager.Instance.OnRewardedVideoCallBack -= OnRewardedCallBack;
        IntegrationManager.Instance.OnRewardedVideoCallBack += OnRewardedCallBack;
        // Requests a cash reward of 100; the amount credited is whatever value the callback passes
        // back.
        IntegrationManager.Instance.ShowRewardedVideo(RewardType.Cash, 100);
    }

    #region UI
    public void InitCashInHand() {
        // Reads the saved integer under gameCashKey, so the label always matches what is stored.
        txt_CashInHand.text = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey).ToString();
    }

    void OnRewardedCallBack(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward) {
        if (_result.Equals(RewardVideoResults.Completed) && _rewardType.Equals(RewardType.Cash)) {
            // Read, add and write back, e.g. 250 saved plus a 100 reward stores 350.
            int cashInHand = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey);
            cashInHand += _valueOfReward;
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey, cashInHand);
            InitCashInHand();
        }
        // Unsubscribes on every result, including skipped or failed videos, so another click is
        // needed to listen again.
        IntegrationManager.Instance.OnRewardedVideoCallBack -= OnRewardedCallBack;
    }
    #endregion
}
