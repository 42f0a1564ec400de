/*
 * Finish trigger: a MainBall that enters is destroyed after 0.1 s, and the game-over window is
 * shown.
 */
using UnityEngine;

public class FinalScript : MonoBehaviour
{
    public GameManager gameManager;
    private void Start()
    {
        gameManager = GameObject.Find("#GameManager").GetComponent<GameManager>();
    }
    private void OnTriggerEnter(Collider other)
    {
        GameObject collidedObject = other.gameObject;


        if (collidedObject.tag == "MainBall")
        {
            Destroy(collidedObject, 0.1f);
            // GameOver copies the timer text that is shown right now into the result.
            gameManager.GameOver();
        }
    }
}
