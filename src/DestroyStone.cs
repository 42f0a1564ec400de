/*
 * Caches this object's Renderer and its own material instance at Start, then queries that material
 * for a texture every frame.
 */
using UnityEngine;

public class DestroyStone : MonoBehaviour
{
    Material material;
    Renderer stoneRenderer;
    void Start()
    {
        material = GetComponent<Renderer>().material;
        stoneRenderer = GetComponent<Renderer>();
    }

    void Update()
    {
        material.GetTexture("");
    }
}
