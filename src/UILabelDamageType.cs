/*
 * On enable, sets a label from one of two localization keys: key1 when the current active unit id
 * is listed in LevelCliclDamage, and key2 otherwise. It does nothing if the list or the label is
 * missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILabelDamageType : MonoBehaviour {

    public List<int> LevelCliclDamage = null;
    public UILabel Label = null;
    public string key1, key2;

    void OnEnable()
    {
        if (LevelCliclDamage == null || Label == null)
            return;
        if (LevelCliclDamage.Contains(Units.CurActiveUnit))
            Label.text = Localization.Get(key1);
        else
            Label.text = Localization.Get(key2);
    }

}
