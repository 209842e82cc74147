using UnityEngine;

/// <summary>
/// Shows the platform's achievements once game services are connected.
/// </summary>
public class CheckAch : MonoBehaviour
{
    public void CheckAchievement()
    {
        Social.ShowAchievementsUI();
    }
}
