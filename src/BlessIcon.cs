using UnityEngine;

/// <summary>
/// The bless icon on a unit; its ControlPanel opens "Panel_Info_Bless_Reset" for Father.
/// </summary>
public class BlessIcon : MonoBehaviour
{
    public GameObject Father;
}
