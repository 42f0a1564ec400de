/*
 * Each frame it retargets the first object tagged PlayerName and moves toward that object's
 * position plus Offset.
 */
using UnityEngine;

public class Pursue : MonoBehaviour
{
    [SerializeField]
    private string PlayerName = "Player";
    public GameObject Target;
    public Vector3 Offset;
    public float Speed = 3.0f;

    void Update()
    {
        GameObject[] items = GameObject.FindGameObjectsWithTag(PlayerName);
        // If no tagged object is found, Target keeps its previous value.
        if (items != null && items.Length > 0) 
        {
            Target = items[0];
        }
        

        if (Target != null)
        {
            
         // MoveTowards never overshoots. At Speed 3 and a 0.02 s frame, the object moves at most
         // 0.06 units.
         transform.position = Vector3.MoveTowards(transform.position, (Target.transform.position + Offset), (Speed * Time.deltaTime));
        }
    }
}
