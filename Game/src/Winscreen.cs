/*
 * Fades out the black overlay after 1.2 seconds of scaled time. LoadMenu shows the loading object
 * and then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Winscreen : MonoBehaviour
{
    public GameObject loading;
    public GameObject black;
    public float faidTime;
    public bool time;

    // Start is called before the first frame update
    void Start()
    {
        time = true;
        // Time.timeScale persists across scenes, so it is reset here to let faidTime advance.
        Time.timeScale = 1f;
        black.SetActive(true);
        loading.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (time)
        {
            faidTime += Time.deltaTime;
        }
        if (faidTime >= 1.2)
        {
            black.SetActive(false);
            time = false;
        }

    }

    public void LoadMenu(string sceneName)
    {
        loading.SetActive(true);

        SceneManager.LoadScene(sceneName);
    }
}
