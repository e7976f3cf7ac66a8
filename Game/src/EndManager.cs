/*
 * Keeps the black overlay visible until faidTime, which starts from its inspector value, reaches
 * 1.2 seconds, and then hides it. LoadLevel shows the loading object before it loads the named
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndManager : MonoBehaviour
{
    public GameObject loading;
    public GameObject black;
    public float faidTime;
    public bool time;

    // Start is called before the first frame update
    void Start()
    {
        time = true;
        // Restores normal time so that the fade counter, which adds scaled deltaTime, advances.
        Time.timeScale = 1f;
        loading.SetActive(false);
        black.SetActive(true);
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

    public void LoadLevel(string sceneName)
    {
        loading.SetActive(true);

        SceneManager.LoadScene(sceneName);
    }



}
