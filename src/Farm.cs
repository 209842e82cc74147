/*
 * Toggles a saved farm-mode flag when the object is clicked and shows whichever of two sprites
 * matches the current state.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Farm : MonoBehaviour
{
    public UISprite FarmSpriteOff;
    public UISprite FarmSpriteOn;

    private void Start()
    {
        StartM();
    }

    private void OnClick()
    {
        SwitchFarmMode();
    }

    private void StartM()
    {
        FarmSpriteOff.gameObject.SetActive(!Game_Statistic.FarmMode);
        FarmSpriteOn.gameObject.SetActive(Game_Statistic.FarmMode);
    }

    /// <summary>
    /// Flips the static flag, saves it under "FarmMode", then resyncs the sprites so exactly one is
    /// active.
    /// </summary>
    public void SwitchFarmMode()
    {
        if (Game_Statistic.FarmMode)
        {
            Game_Statistic.FarmMode = false;
            ObscuredPrefs.SetBool("FarmMode", false);
        }
        else
        {
            Game_Statistic.FarmMode = true;
            ObscuredPrefs.SetBool("FarmMode", true);
        }

        StartM();
    }
}
