/*
 * Passes every rendered frame through the given material as a post effect, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]


public class Kamera : MonoBehaviour
{
    public Material mat;
    void OnRenderImage(RenderTexture src, RenderTexture dest) {
        Graphics.Blit(src, dest,mat);
    }
}
