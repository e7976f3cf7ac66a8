/*
 * Holds an integer score and rewrites scoreText as preText + score + postText on every change. In
 * Update, once the score reaches a nonzero scoreToWin, it invokes OnWin and loads the scene at
 * sceneIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ScoreScript : MonoBehaviour
{
    private int score;
    public string preText;
    public Text scoreText;
    public string postText;
    public int scoreToWin;
    /// <summary>
    /// Makes sure the win event and the scene load happen only once, even though the winning
    /// condition stays true on later frames.
    /// </summary>
    private bool hasWon;
    public int sceneIndex;

    [Header("Events")]
    public UnityEvent OnWin;

    // Start is called before the first frame update
    void Start()
    {
        SetText();
        if (OnWin == null)
            OnWin = new UnityEvent();
        hasWon = false;
    }

    // Update is called once per frame
    void Update()
    {
        // A scoreToWin of 0 turns off winning entirely.
        if(scoreToWin != 0)
        {
            if (score >= scoreToWin)
            {
                if (!hasWon)
                {
                    OnWin.Invoke();
                    SceneManager.LoadScene(sceneIndex);
                    hasWon = true;
                }
            }
        }
    }

    public int GetScore()
    {
        return score;
    }

    public void SetScore(int s)
    {
        score = s;
        SetText();
    }

    public void IncreaseScore()
    {
        score++;
        SetText();
        
    }

    public void IncreaseScore(int a)
    {
        score += a;
        SetText();
    }

    void SetText()
    {
        // Lets the score work without any Text assigned.
        if (scoreText == null)
            return;
        scoreText.text = preText + score.ToString("f0") + postText;
    }
}
