/*
 * Start runs as a coroutine that logs "print" every second, endlessly.
 */
using UnityEngine;
using System.Collections;

public class EndlessCorotune : MonoBehaviour
{
    IEnumerator Start()
    {
        while (true)
        {
            Debug.Log("print");
            yield return new WaitForSeconds(1f);
        }
    }
}
