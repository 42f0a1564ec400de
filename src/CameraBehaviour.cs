/*
 * Follow camera that re-finds the first object tagged PlayerName every frame, so a respawned ball
 * is picked up, then sets its position and aim in LateUpdate.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour
{
    [SerializeField]
    private string PlayerName = "Player";
    Transform target;
    public Vector3 camOffset = new Vector3(0, 1.2f, -5);
    void Start()
    {
        target = GameObject.FindGameObjectsWithTag(PlayerName)[0].transform;
    }
    void Update()
    {
        target = GameObject.FindGameObjectsWithTag(PlayerName)[0].transform;
    }

    void LateUpdate()
    {
        // TransformPoint places the offset in the target's local space, so the camera also turns
        // when the target rotates.
        transform.position = target.TransformPoint(camOffset);
        transform.LookAt(target);
    }
}
