using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows every SimplePanel by its Panel name and opens them: a non-pop-up closes the open
/// non-pop-up, a group id closes the open panel of that group, a pop-up closes nothing. The
/// panel is shown before its CutsomActivate runs, so panels that do not call the base one show.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager instance;

    public List<SimplePanel> Panels = new List<SimplePanel>();

    readonly List<SimplePanel> _inited = new List<SimplePanel>();
    readonly Dictionary<int, SimplePanel> _openInGroup = new Dictionary<int, SimplePanel>();
    SimplePanel _openPanel;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        foreach (SimplePanel panel in Panels)
        {
            InitOnce(panel);
        }
    }

    void InitOnce(SimplePanel panel)
    {
        if (_inited.Contains(panel))
        {
            return;
        }
        _inited.Add(panel);
        panel.Init();
    }

    SimplePanel Find(string name)
    {
        SimplePanel panel = Panels.Find(p => p != null && p.Panel == name);
        if (panel == null)
        {
            Debug.LogWarning("PanelManager: no panel " + name);
            return null;
        }
        InitOnce(panel);
        return panel;
    }

    public void ActivatePanel(string name, bool popUp)
    {
        SimplePanel panel = Find(name);
        if (panel == null)
        {
            return;
        }
        if (!popUp)
        {
            if (_openPanel != null && _openPanel != panel)
            {
                _openPanel.CutsomDeActivate();
            }
            _openPanel = panel;
        }
        Show(panel);
    }

    public void ActivatePanel(string name, int group)
    {
        SimplePanel panel = Find(name);
        if (panel == null)
        {
            return;
        }
        SimplePanel open;
        if (_openInGroup.TryGetValue(group, out open) && open != null && open != panel)
        {
            open.CutsomDeActivate();
        }
        _openInGroup[group] = panel;
        Show(panel);
    }

    void Show(SimplePanel panel)
    {
        NGUITools.SetActive(panel.Content, true);
        panel.CutsomActivate();
    }
}
