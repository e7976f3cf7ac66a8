/*
 * Looks up the object named "GameManager" on each call and sets its countDownDone flag.
 */
using UnityEngine;

public class SetCountDown : MonoBehaviour
{

    GameManager GM;

    public void SetTheCountDown()
    {
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        GM.countDownDone = true;
    }
}
