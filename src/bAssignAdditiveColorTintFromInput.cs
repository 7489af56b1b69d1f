/*
 * Each frame, sets the material tint to a fixed extra color plus the shared input color.
 */
using UnityEngine;

public class bAssignAdditiveColorTintFromInput : MonoBehaviour
{
    public Color additionalColor = Color.black;

    void Start()
    {

    }

    void Update()
    {
        renderer.material.SetColor("_TintColor", additionalColor + GlobalData.g_colorFromInput);
    }
}
