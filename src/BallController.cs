/*
 * Rolls a physics ball from player input. FixedUpdate turns the horizontal and vertical axes into
 * torque through Spin, and Update turns the jump button into an upward impulse through Jump. Both
 * act on the Rigidbody cached in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class BallController : MonoBehaviour
{
    
    private Rigidbody rb;
    
    [SerializeField]
    private float speed = 10;
    [SerializeField]
    private float jumpPower = 5;
    
    void Awake()
    {
        Debug.Log(rb == null);
        rb = GetComponent<Rigidbody>();
        Debug.Log(rb == null);
    }
    
    void FixedUpdate()
    {
        float x = Input.GetAxis("Horizontal");
        float z = Input.GetAxis("Vertical");
        if (x != 0|| z != 0)
        {
            // Vertical input becomes torque about x, and horizontal input becomes torque about z,
            // which Spin negates.
            Spin(z, 0, x);
        }
    }
    void Update()
    {
        // GetButtonDown is true only in the frame of the press, so it is polled in Update, where
        // FixedUpdate could skip it.
        if (Input.GetButtonDown("Jump"))
        {
            Jump();
        }
    }
    void Jump()
    {
        rb.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
    }

    void Spin(float x, float y, float z)
    {
        rb.AddTorque(new Vector3(x, y, z * -1) * speed);
    }
}
