/*
 * Ramps the material's _CrackAmount from 0 to 1 over duration seconds.
 */
using UnityEngine;

public class CrackReveal : MonoBehaviour
{
    public Material material;
    public float duration = 5f;

    private float timer = 0f;

    void Update()
    {
        if (timer < duration)
        {
            timer += Time.deltaTime;
            // The clamp caps the last step at 1, for example timer 5.02 / 5.
            float progress = Mathf.Clamp01(timer / duration);
            material.SetFloat("_CrackAmount", progress);
        }
    }
}
