/*
 * In debug builds only, starts two log handlers when Start runs.
 */
using UnityEngine;

public class LogOutputInitializer : MonoBehaviour
{
	void Start()
	{
        if(Debug.isDebugBuild)
        {
            DebugHandler.Initialize();
		    EvneLor.Unity.Utils.LogOutput.Initialize();
        }   
	}
}
