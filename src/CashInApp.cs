/*
 * Serializable fields naming an in-app item: its SKU, key name and amount.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CashInApp
{
    public string name;
    public string inApp_SKU;
    public string inAPP_KeyName;
    public int inApp_Amount;
}
