/*
 * Every frame, this copies the helper charge state onto an icon. A tint sprite shows while an
 * infinite helper is owned or a run is active. Then one look is picked from Game_Statistic: the
 * infinity mark when InfinityPomogator is set, the count label when CountPomogator is above zero,
 * and the lock otherwise. Infinity, Lock and CountLabel are each null-checked, so any of them can
 * be left unassigned.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UICountPomogator : MonoBehaviour {
    public  UILabel  CountLabel;
    public  GameObject Lock;
    public  GameObject Infinity;
    public  UISprite   PomogatorTidish;

	void  Update (){
        NGUITools.SetActive(PomogatorTidish.gameObject, Game_Statistic.InfinityPomogatorIsRun || Game_Statistic.InfinityPomogator);
        // Alpha is reset to fully opaque on every frame, so a fade applied to this sprite
        // elsewhere is overwritten on the next Update.
        PomogatorTidish.color = new Color(1,1,1,1);
        if (Game_Statistic.InfinityPomogator) {
            if(Infinity != null)
                NGUITools.SetActive(Infinity, true);
            if (Lock != null) 
                NGUITools.SetActive(Lock, false);
            if (CountLabel != null)
                NGUITools.SetActive(CountLabel.gameObject, false);
        }
        else {
            if (Game_Statistic.CountPomogator > 0) {
                if (Infinity != null)
                    NGUITools.SetActive(Infinity, false);
                if(Lock != null)
                    NGUITools.SetActive(Lock, false);
                if (CountLabel != null) {
                    NGUITools.SetActive(CountLabel.gameObject, true);
                    CountLabel.text = Game_Statistic.CountPomogator.ToString();
                }
                    
            }
            else if (Game_Statistic.CountPomogator <= 0) {
                if (Infinity != null)
                    NGUITools.SetActive(Infinity, false);
                if (Lock != null)
                    NGUITools.SetActive(Lock, true);
                if (CountLabel != null)
                    NGUITools.SetActive(CountLabel.gameObject, false);
            }
        }
	}
}
