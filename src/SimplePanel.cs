using UnityEngine;

/// <summary>
/// Base of the panels PanelManager opens by name. The panel's own object stays active while it
/// is hidden (so Init can start coroutines); showing and hiding switch its children.
/// </summary>
public class SimplePanel : MonoBehaviour
{
    public string Panel;
    public int GroupID;
    public bool isActive;

    /// <summary>
    /// Run once by PanelManager at start, or before the first activation if that comes first.
    /// </summary>
    public virtual void Init()
    {
    }

    public virtual void CutsomActivate()
    {
        isActive = true;
        ShowChildren(true);
    }

    /// <summary>
    /// Hides the panel and leaves isActive alone; panels that care clear it themselves.
    /// </summary>
    public virtual void CutsomDeActivate()
    {
        ShowChildren(false);
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public void DeactivateThis()
    {
        CutsomDeActivate();
    }

    void ShowChildren(bool state)
    {
        foreach (Transform child in transform)
        {
            NGUITools.SetActive(child.gameObject, state);
        }
    }
}
