using UnityEngine;

/// <summary>
/// A band of light that sweeps across a texture (the gold slots wheel). Nothing is drawn here: the
/// component keeps only whether PauseFlash has stopped the light, as the wheel does while it spins.
/// </summary>
public class EffectFlowLightForTex : MonoBehaviour
{
    private bool mPaused;

    public void PauseFlash()
    {
        mPaused = true;
    }
}
