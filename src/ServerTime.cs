using UnityEngine;
using System.Collections;

/// <summary>
/// Asks the game's time server for the current Unix time at start and on resume, and raises
/// onGetTimeFromServer with the answer.
/// </summary>
public class ServerTime : MonoBehaviour
{
    public delegate void GetTimeHandler(int servTime);
    public static event GetTimeHandler onGetTimeFromServer;

    void Start()
    {
        StartCoroutine(AskTime());
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            StartCoroutine(AskTime());
        }
    }

    IEnumerator AskTime()
    {
        WWW www = new WWW(gConstants.urlTimeServer);
        yield return www;
        int time;
        if (string.IsNullOrEmpty(www.error) && int.TryParse(www.text.Trim(), out time))
        {
            if (onGetTimeFromServer != null)
            {
                onGetTimeFromServer(time);
            }
        }
        else
        {
            Debug.Log("time server: " + www.error);
        }
    }
}
