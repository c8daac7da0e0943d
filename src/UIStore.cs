/*
 * Runs the coin shop. Each bundle button starts a consumable purchase for the SKU at a fixed index
 * of inapps. The purchase callback credits coins to the stored cash preference and refreshes the
 * top bar. The handler is attached for each purchase and detached after a successful one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

public class UIStore : MonoBehaviour
{

    [SerializeField]
    private CashInApp[] inapps;

    [SerializeField]
    private Button btn_BasicBundle;

    [SerializeField]
    private Button btn_ExculsieBundle;

    [SerializeField]
    private Button btn_PremiumBundle;

    [SerializeField]
    private Button btn_Back;
    void Awake()
    {
        // The buttons use inapps entries 0, 1 and 2, so the serialized array needs at least three
        // elements, or a click throws an index error.
        btn_BasicBundle.onClick.AddListener(( ) =>
        {
            DoInApp(0);
        });

        btn_ExculsieBundle.onClick.AddListener(( ) =>
        {
            DoInApp(1);
        });

        btn_PremiumBundle.onClick.AddListener(( ) =>
        {
            DoInApp(2);
        });

        btn_Back.onClick.AddListener(OnBack);
    }

    private void Start()
    {

    }

    private void OnBack()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<UIManager>.Instance.GoBack();

    }


    private void DoInApp(int index)
    {
        // Removing the handler before adding it keeps at most one copy attached, so repeated taps
        // don't credit one purchase twice.
        Zalrotro.IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
        Zalrotro.IntegrationManager.Instance.OnItemPurchased += OnItemPurchased;
        Zalrotro.IntegrationManager.Instance.Purchase_Consumable(inapps[index].inApp_SKU);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    private void OnItemPurchased(bool _result, string _productID)
    {
        // A failed purchase leaves the handler attached. The next DoInApp call removes it and adds
        // it again, so it is not duplicated.
        if(_result)
        {
            int cashInHand = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey);
            // Credit depends on the returned product ID, not on the button that was tapped. With
            // 500 stored, cp_2 gives 500 + 10000 = 10500. An unrecognized ID adds nothing, but the
            // cash value is still rewritten and the top bar refreshed.
            if (_productID.Equals("cp_1")) 
            {
                cashInHand += 4000;
                Zalrotro.IntegrationManager.Instance.UpdateAnalytics("coinpack_basic_purchased");
            }
            else if (_productID.Equals("cp_2")) 
            {
                cashInHand += 10000;
                Zalrotro.IntegrationManager.Instance.UpdateAnalytics("coinpack_exclusive_purchased");
            }
            else if (_productID.Equals("cp_3")) 
            {
                cashInHand += 20000;
                Zalrotro.IntegrationManager.Instance.UpdateAnalytics("coinpack_premium_purchased");
            }
            Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameCashKey, cashInHand);
            // Refresh the displayed balance from the value just saved.
            FindObjectOfType<UITopBar>().InitCashInHand();
            Zalrotro.IntegrationManager.Instance.OnItemPurchased -= OnItemPurchased;
        }
    }
}
