/*
 * Hides the black overlay after 1.1 seconds of scaled time and shows or hides the gredits panel on
 * request. Play loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

    public GameObject gredits;
    public GameObject black;
    public float faidTime;
    public bool time;

    // Start is called before the first frame update
    void Start()
    {
        time = true;
        // Time.timeScale persists across scenes, so it is reset here; otherwise faidTime would not
        // advance.
        Time.timeScale = 1f;
        black.SetActive(true);
        gredits.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        

        if (time)
        {
            faidTime += Time.deltaTime;
        }
        if (faidTime >= 1.1)
        {
            black.SetActive(false);
            time = false;
        }


        

    }

    public void Gredits()
    {
        gredits.SetActive(true);
    }

    public void BackGredits()
    {
        gredits.SetActive(false);
    }

    public void Play()
    {
        SceneManager.LoadScene(1);
    }

}
