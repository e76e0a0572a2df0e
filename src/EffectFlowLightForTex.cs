using UnityEngine;

/// <summary>
/// A band of light that sweeps across a texture (the gold slots wheel) over and over. Nothing is
/// drawn here: the component keeps where the light is, moving it each frame until PauseFlash stops
/// it, as the wheel does while it spins.
/// </summary>
public class EffectFlowLightForTex : MonoBehaviour
{
    /// <summary>
    /// Seconds one sweep takes.
    /// </summary>
    [SerializeField]
    private float duration = 1.5f;

    private float mPosition;
    private bool mPaused;

    private void Update()
    {
        if (mPaused || duration <= 0f)
        {
            return;
        }
        mPosition += Time.deltaTime / duration;
        if (mPosition >= 1f)
        {
            mPosition -= 1f;
        }
    }

    public void PauseFlash()
    {
        mPaused = true;
    }
}
