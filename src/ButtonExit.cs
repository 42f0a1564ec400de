/*
 * Button click handler that finds the GameManager on the "#GameManager" object at Start and calls
 * its Exit.
 */
using UnityEngine;

public class ButtonExit : MonoBehaviour
{
    public GameManager gameManager;
    private void Start()
    {
        gameManager = GameObject.Find("#GameManager").GetComponent<GameManager>();
    }
    public void onClick()
    {
        gameManager.Exit();
    }
}
