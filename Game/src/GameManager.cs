using UnityEngine;

public class GameManager : MonoBehaviour
{
    
    /// <summary>
    /// Set by SetCountDown when something calls SetTheCountDown; nothing in this class reads it.
    /// </summary>
    public bool countDownDone = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
