/*
 * Hides the loading indicator at first. LoadLevel shows it and then loads the named scene, while
 * Back loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelSelect : MonoBehaviour
{
    public GameObject loading;

    void Start()
    {
        
        loading.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void LoadLevel(string sceneName)
    {
        loading.SetActive(true);
       
        SceneManager.LoadScene(sceneName);
    }

    public void Back()
    {
        SceneManager.LoadScene(0);
        
    }
}
