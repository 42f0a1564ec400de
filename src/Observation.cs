/*
 * Each frame it turns to face Target's position plus Offset, if Target is set.
 */
using UnityEngine;

public class Observation : MonoBehaviour
{
    public GameObject Target;
    public Vector3 Offset;
   
    void Update()
    {
        if (Target != null)
        {
            transform.LookAt(Target.transform.position + Offset);
        }
    }
}
