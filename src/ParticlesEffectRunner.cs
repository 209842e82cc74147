using UnityEngine;

/// <summary>
/// A hit or crit effect: plays the particles of its object. Control plays its sound.
/// </summary>
public class ParticlesEffectRunner : MonoBehaviour
{
    public void Play()
    {
        particleEmitter.Emit();
    }
}
