/*
 * At Start, fills someL with the localized string under key, formatted with someNum and someNum
 * plus 10 (for example 5 and 15).
 */
using UnityEngine;

public class testLoc : MonoBehaviour
{
    public UILabel someL;
    public int someNum;
    public string key = "statMessgae";

    private void Start()
    {
        someL.text = string.Format(Localization.Get(key), someNum, (someNum + 10));
    }
}
