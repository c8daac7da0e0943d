/// <summary>
/// How many buttons the popup shows.
/// </summary>
public enum UIPopupType
{
    OneButtonPopup,
    TwoButtonPopup
}
