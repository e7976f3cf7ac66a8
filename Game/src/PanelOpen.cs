/*
 * Fades out the black overlay after 1.2 seconds. Escape or OpenPanel shows the pause panel and
 * freezes the game with timeScale 0, and Resume restores it. Its static GamePaused flag is
 * separate from CountdownTimer.GamePaused.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelOpen : MonoBehaviour
{
    public GameObject panel;
    public GameObject black;
    public GameObject timer;
    public float faidTime;
    public bool time;

    public static bool GamePaused = false;



    // Start is called before the first frame update

    void Start()
    {

        time = true;
        Time.timeScale = 1f;
        black.SetActive(true);
        panel.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (time)
        {
            // The counter adds scaled deltaTime, so it stops advancing while the game is paused.
            faidTime += Time.deltaTime;
        }
        if (faidTime >= 1.2)
        {
            black.SetActive(false);
            time = false;
        }

        // Update keeps running at timeScale 0, so pressing Escape while already paused simply
        // shows the panel again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OpenPanel();
        }
    }


    public void OpenPanel()
    {
        // Does nothing when no panel is assigned.
        if(panel != null)
        {
            Pause();
        }
    }

    void Pause()
    {
        panel.SetActive(true);
        Time.timeScale = 0f;
        GamePaused = true;
    }

    public void Resume()
    {
        panel.SetActive(false);
        Time.timeScale = 1f;
        GamePaused = false;
    }

    public void LoadMenu(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
