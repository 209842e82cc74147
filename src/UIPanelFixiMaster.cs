/*
 * A panel that marks itself active when it opens. On close, it runs the base close and shows an
 * interstitial only when a Togller menu button has set UIMenuButton.Togle.
 */
using UnityEngine;

public class UIPanelFixiMaster : SimplePanel 
{
    public override void CutsomActivate()
    {
        base.CutsomActivate();
        isActive = true;
    }

    public override void CutsomDeActivate()
    {
        if (isActive)
        {
            isActive = false;
            if (UIMenuButton.Togle)
            {
                base.CutsomDeActivate();
                AdsAppToDeal.Instance.ShowInterstitial();
            }
        }
    }
}
