/*
 * Loads a stored random id in Awake, creating and saving one on first run.
 */
using UnityEngine;

public class Flurry : MonoBehaviour
{
    public static int id_flurry;
    
    void Awake()
    {
        id_flurry = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ID_FLURRY", 0);
        // Zero marks that no id is stored yet. The int overload of Random.Range excludes its
        // maximum, so a new id is never zero.
        if (id_flurry == 0)
        {
            int randomid = Random.Range(1, int.MaxValue);
            id_flurry = randomid;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt( "ID_FLURRY", randomid);
        }
    }
}
