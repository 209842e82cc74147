using UnityEngine;
using System.Collections;

/// <summary>
/// Sends a promo code with the project name to the game's promo server and raises
/// onGetPromoFromServer with the reply (a JSON object of rewards).
/// </summary>
public class ServerPromo : MonoBehaviour
{
    public delegate void GetPromoHandler(string json);
    public static event GetPromoHandler onGetPromoFromServer;

    public void SendCodeToServer(string code)
    {
        StartCoroutine(Send(code));
    }

    IEnumerator Send(string code)
    {
        WWW www = new WWW(gConstants.urlPromoServer + "code=" + System.Uri.EscapeDataString(code) + "&project=" + gConstants.ProjectName);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            if (onGetPromoFromServer != null)
            {
                onGetPromoFromServer(www.text);
            }
        }
        else
        {
            Debug.Log("promo server: " + www.error);
        }
    }
}
