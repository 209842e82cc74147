/*
 * On Awake, sets its object active to StatusToPlatforms on listed platforms and to the opposite
 * value elsewhere.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UISwitcherPlatform : MonoBehaviour
{
    public List<RuntimePlatform> ListPlatforms;
    public UIGrid GridReposition = null;
    public bool StatusToPlatforms = true;

    public void Awake()
    {
        if (ListPlatforms.Contains(Application.platform))
        {
            NGUITools.SetActive(gameObject, StatusToPlatforms);
        }
        else
        {
            if (GridReposition != null)
            {
                // The prefix places it after its siblings if the grid orders children by name,
                // before the grid repositions.
                transform.name = "zzzz" + transform.name;
                GridReposition.Reposition();
            }

            NGUITools.SetActive(gameObject, !StatusToPlatforms);
        }
    }
}
