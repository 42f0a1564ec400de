/*
 * Shows highlightedMaterial while a collision is in progress and originalMaterial otherwise. Start
 * applies the original material.
 */
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(Collider))]
public class Highlighter : MonoBehaviour
{
    private MeshRenderer meshRenderer;
    [SerializeField]
    private Material originalMaterial;
    [SerializeField]
    private Material highlightedMaterial;

    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        EnableHighlight(false);
    }

    public void EnableHighlight(bool onOff)
    {
        // Changes nothing until Start has cached the renderer, or while either material is
        // unassigned.
        if (meshRenderer != null && originalMaterial != null && highlightedMaterial != null)
        {
            meshRenderer.material = (onOff) ? highlightedMaterial : originalMaterial;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        EnableHighlight(true);
    }

    void OnCollisionExit(Collision collision)
    {
        // The exit of any single contact restores the original material, even if another object
        // still touches.
        EnableHighlight(false);
    }
}
