/*
 * Destroys whatever collides with it. When the object is tagged MainBall, it first asks the
 * GameManager to spawn a new ball.
 */
using UnityEngine;

public class Drain : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.CompareTag("MainBall"))
        {
            Debug.Log("Шар попал в Дрейн");
            FindAnyObjectByType<GameManager>().CreateMainBall();
        }
        Destroy(collision.gameObject);
    }
}
