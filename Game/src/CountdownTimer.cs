/*
 * Counts down from timer seconds and shows the value on this object's Text. When it reaches zero
 * it shows gameOver and freezes the game by setting timeScale to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CountdownTimer : MonoBehaviour
{

    public string LevelToLoad;
    [SerializeField] private float timer = 40f;
    private Text timerSeconds;
    public GameObject gameOver;
   
    public bool time;
    public AudioSource ops;

  
    // Start is called before the first frame update
    void Start()
    {
        time = true;
        // Time.timeScale persists across scene loads, so it is reset here in case an earlier pause
        // left it at zero.
        Time.timeScale = 1f;
       
        timerSeconds = GetComponent<Text>();
        gameOver.SetActive(false);
       
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // The format "f0" rounds the value, so 39.6 seconds shows as "40".
        timerSeconds.text = timer.ToString("f0");

        if (timer <= 0)
        {
            // After the pause, deltaTime is zero, so the timer stays at or below zero and Pause
            // runs again on every frame.
            Pause();
        }

    }

    
    void Pause()
    {
        gameOver.SetActive(true);
        Time.timeScale = 0f;
        GamePaused = true;
    }

    public static bool GamePaused = false;

}
