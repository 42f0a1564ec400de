using UnityEngine;

public class DestroyStone : MonoBehaviour
{
    Material material;
    Renderer renderers;
    void Start()
    {
        material = GetComponent<Material>();
        renderers = GetComponent<Renderer>();
    }

    void Update()
    {
        // Runs every frame against the material fetched in Start.
        material.GetTexture("");
    }
}
