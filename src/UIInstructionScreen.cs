/*
 * Component whose SetScreenAttributes writes a given title and description into two serialized
 * Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInstructionScreen : MonoBehaviour
{
    [SerializeField] Text screenTittle = null;
    [SerializeField] Text screenDescription = null;

    public void SetScreenAttributes(string title, string description)
    {
        screenTittle.text = title;
        screenDescription.text = description;
    }
}
