/*
 * Shows the average frames per second on screen, recomputed every updateinterval seconds of real
 * time.
 */
using UnityEngine;


public class FpsTest : MonoBehaviour
{
    float lastInterval;
    int frames;
    float fps;
    public float updateinterval = 0.5f;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
    
    void OnGUI()
    {
        
        GUILayout.Label("" + fps.ToString("f2"));
    }

    void Update()
    {
        ++frames;
        var timeNow = Time.realtimeSinceStartup;
        // For example, 30 frames counted over 0.5 seconds gives 60. realtimeSinceStartup ignores
        // time scale.
        if (timeNow > lastInterval + updateinterval)
        {
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
        
    }
}
