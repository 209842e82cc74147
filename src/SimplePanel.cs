using UnityEngine;

/// <summary>
/// Base of the panels PanelManager opens by name. The panel's own object stays active while it
/// is hidden (so Init can start coroutines); showing and hiding switch its Content.
/// </summary>
public class SimplePanel : MonoBehaviour
{
    public string Panel;
    public int GroupID;
    public bool isActive;
    public GameObject Content;

    /// <summary>
    /// Run once by PanelManager at start, or before the first activation if that comes first.
    /// </summary>
    public virtual void Init()
    {
    }

    public virtual void CutsomActivate()
    {
        isActive = true;
        NGUITools.SetActive(Content, true);
    }

    /// <summary>
    /// Hides the panel and leaves isActive alone; panels that care clear it themselves.
    /// </summary>
    public virtual void CutsomDeActivate()
    {
        NGUITools.SetActive(Content, false);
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
}
