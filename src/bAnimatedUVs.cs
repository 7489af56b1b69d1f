/*
 * Scrolls one material's texture offset every frame, optionally speeding up with the music's
 * average spectrum value.
 */
using UnityEngine;

public class bAnimatedUVs : MonoBehaviour
{
    public int materialIndex = 0;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";
    public bool offsetByMusic = true;
    public float offsetByMusicFactor = 5000.0f;
    Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
        // The offset keeps accumulating even while the renderer is disabled, so scrolling resumes
        // from where it would have been.
        uvOffset += (uvAnimationRate * Time.deltaTime);

        if (offsetByMusic)
            uvOffset += uvAnimationRate * offsetByMusicFactor * GlobalData.g_averageSpectrumVal * Time.deltaTime;

        if (renderer.enabled)
        {
            renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
    }
}
