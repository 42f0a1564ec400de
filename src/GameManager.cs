using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private GameObject mainBall;
    [SerializeField]
    private TMP_Text gameTimeText;         
    [SerializeField]
    private TMP_Text finalTimeText;        
    [SerializeField]
    private GameObject gameOverWindow;     
    private float startTime;

    public Transform BallSpawnPos;

    void Awake()
    {
        // The result window starts hidden regardless of its state in the scene.
        gameOverWindow.SetActive(false);
    }

    void FixedUpdate()
    {
        // Elapsed time since the last spawn; real time, so it ignores Time.timeScale.
        // Updated at the physics rate, so the shown value steps with the fixed timestep.
        gameTimeText.text = (Time.realtimeSinceStartup - startTime).ToString();
    }

   public void GameOver()
   {
        gameOverWindow.SetActive(true);
        // Copies the on-screen text, so the result is the last value written by FixedUpdate.
        finalTimeText.text = ("RESULT: " + gameTimeText.text + " seconds");
   }
    public void Restart()
    {
        gameOverWindow.SetActive(false);
        CreateMainBall();
    }
    public void CreateMainBall()
    {
        // Resetting the start here restarts the clock on every spawn, including drain respawns.
        startTime = Time.realtimeSinceStartup;
        var gameObjectBall = Instantiate(mainBall);
        // BallSpawnPos must be assigned or spawning throws.
        gameObjectBall.transform.position = BallSpawnPos.position;
    }

    public void Exit()
    {
        Application.Quit();
    }

   
}
