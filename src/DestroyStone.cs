using UnityEngine;

public class DestroyStone : MonoBehaviour
{
    Material material;
    Renderer renderers;
    void Start()
    {
        material = GetComponent<Renderer>().material;
        renderers = GetComponent<Renderer>();
    }

    void Update()
    {
        // Runs every frame against the material fetched in Start.
        material.GetTexture("");
    }
}
