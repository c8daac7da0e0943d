using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message popup under the UIManager root: a title, a description and one or two buttons, each
/// labelled and wired from a pair of label and action.
/// </summary>
public class UIPopup : MonoBehaviour
{
    [SerializeField]
    private Text txt_Title;

    [SerializeField]
    private Text txt_Description;

    [SerializeField]
    private Button[] buttons;

    public void Show(UIPopupType type, string title, string description, params KeyValuePair<string, Action>[] buttonparams)
    {
        txt_Title.text = title;
        txt_Description.text = description;

        int count = type.Equals(UIPopupType.OneButtonPopup) ? 1 : 2;
        for (int i = 0; i < buttons.Length; i++)
        {
            bool isShown = i < count && i < buttonparams.Length;
            Singleton<GameConfiguration>.Instance.SetGameObjectStatus(buttons[i].gameObject, isShown);
            buttons[i].onClick.RemoveAllListeners();
            if (isShown)
            {
                Action action = buttonparams[i].Value;
                buttons[i].GetComponentInChildren<Text>().text = buttonparams[i].Key;
                buttons[i].onClick.AddListener(() => { action(); });
            }
        }
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(gameObject, true);
    }

    public void Dismiss()
    {
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(gameObject, false);
    }
}
