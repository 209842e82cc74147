/*
 * Fills a tutorial popup's title and text from localization keys built from the static
 * TutorPopupId, which must be set before the panel activates.
 */
using UnityEngine;

public class UIPanelTutorPopups : SimplePanel
{
    public static int TutorPopupId;

    public UILabel TitlePopUp;
    public UILabel TextPopUpp;

    public override void CutsomActivate()
    {
        base.CutsomActivate();

        TitlePopUp.text = Localization.Get("TutorTitle_" + TutorPopupId);
        TextPopUpp.text = Localization.Get("TutorText_" + TutorPopupId);
    }
 
}
