/*
 * Plays this object's AudioSource whenever a collider enters its trigger, at a random pitch from
 * 0.8 to 1.5.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour
{
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other)
    {
        audioSource.pitch = Random.Range(0.8f, 1.5f);
        audioSource.Play();
    }
}
