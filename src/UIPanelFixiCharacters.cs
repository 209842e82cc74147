/*
 * Runs the timed helper effect and its character animations. Init builds a weighted pool of clips.
 * CutsomActivate spends one helper charge and starts a 300-second run. Update counts the timer
 * down, keeps Game_Statistic.InfinityPomogatorIsRun in step, and calls gs.DpsCheck(1) when that
 * flag flips. AnimationEnding waits 1 to 14 seconds before StartNewAnimation picks another clip,
 * and StartNewAnimation closes the panel once the run has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPanelFixiCharacters : SimplePanel {
    public List<AnimationSprites> SimplePromo;
    public List<int> WeigthSimplePomo;
    ObscuredFloat InfinityPomogatorTimeRun;
    public Game_Statistic gs;

    List<AnimationSprites> _simplePromoR = null;

    bool _animation_isPlaing = false;
    
    
    public override void Init()
	{
        base.Init();
        // Each clip is added as many times as its weight. With weights [3,1], the first clip fills
        // three of four slots and is picked 75% of the time. WeigthSimplePomo needs an entry for
        // every SimplePromo.
        _simplePromoR = new List<AnimationSprites>();
        for (int a = 0; a < SimplePromo.Count; a++) 
        {
            for (int b = 0; b < WeigthSimplePomo[a]; b++ ) 
            {
                _simplePromoR.Add(SimplePromo[a]);
            }
        }
        // An owned infinite helper opens this panel straight away at startup.
        if (Game_Statistic.InfinityPomogator)
            PanelManager.instance.ActivatePanel(Panel, GroupID);
	}

    public override void CutsomActivate()
    {
        base.CutsomActivate();
        Debug.Log("ACTIVATE FIXFI ANIMATION");
        if (Game_Statistic.InfinityPomogatorIsRun)
            return;
        // Returns without starting a run when the helper is neither infinite nor has any charges
        // left.
        if (Game_Statistic.InfinityPomogator == false && Game_Statistic.CountPomogator <= 0) 
            return;
        InfinityPomogatorTimeRun = 300;
        Game_Statistic.CountPomogator --;
        Game_Statistic.InfinityPomogatorIsRun = true;
        // The decremented count is saved to ObscuredPrefs at once, not only at exit.
        ObscuredPrefs.SetInt("CountPomogator", Game_Statistic.CountPomogator);
        ObscuredPrefs.Save();
        gs.DpsCheck(1);
        StartNewAnimation();

    }

    void Update()
    {
        if (!Application.isPlaying)
            return;
        if (!_animation_isPlaing && Game_Statistic.InfinityPomogatorIsRun)
        {
            StartNewAnimation();
        }
        // If a run is on but the panel was closed, it is reopened on every frame until it is
        // active.
        if(Game_Statistic.InfinityPomogatorIsRun && !isActive)
        {
            Debug.Log("REACTIVE");
            PanelManager.instance.ActivatePanel(Panel, GroupID);
        }

        // With the infinite helper, the timer is bypassed and the run flag is forced on, so the
        // run does not end.
        if (Game_Statistic.InfinityPomogator)
        {
            if(!Game_Statistic.InfinityPomogatorIsRun)
                Game_Statistic.InfinityPomogatorIsRun = true;
            return;
        }
        // Keeping the previous flag value lets DpsCheck run only on a change, such as the frame on
        // which the 300-second timer reaches zero, not on every frame.
        ObscuredBool old = Game_Statistic.InfinityPomogatorIsRun;
        if (InfinityPomogatorTimeRun > 0)
        {
            InfinityPomogatorTimeRun -= Time.deltaTime;
            Game_Statistic.InfinityPomogatorIsRun = true;
            if (old != Game_Statistic.InfinityPomogatorIsRun)
                gs.DpsCheck(1);
        }
        else
        {
            Game_Statistic.InfinityPomogatorIsRun = false;
            if(old != Game_Statistic.InfinityPomogatorIsRun)
                gs.DpsCheck(1);
        }
    }

    public void AnimationEnding()
    {
        _animation_isPlaing = false;
        if (!isActive) 
            return;
        // Only an active panel queues another clip. Otherwise Update restarts the cycle once it
        // sees that no clip is playing.
        StartCoroutine(WaitStartNewAnim());
    }

    IEnumerator WaitStartNewAnim()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1, 15));
        StartNewAnimation();
    }

    void StartNewAnimation() 
    {
        if (!Game_Statistic.InfinityPomogatorIsRun)
        {
            Debug.Log("Deactivate UIPanelFixiCharacters");
            DeactivateThis();
            return;
        }

        if (_animation_isPlaing)
        {
            return;
        }
        // With int arguments, Random.Range excludes the upper bound, so the index stays inside the
        // pool.
        int rnd1 = UnityEngine.Random.Range(0, _simplePromoR.Count);
        _simplePromoR[rnd1].PlayAnim();
        _animation_isPlaing = true;
    }

}
