/*
 * Fills the game-over labels from static Player values each time this object is enabled, so they
 * show the figures at that moment.
 */
using System;
using UnityEngine;

[Serializable]
public class GameOverUI : MonoBehaviour
{
    public GameObject score_label;
    public GameObject hScore_label;
    public GameObject dis_label;
    public GameObject time_label;
    public GameObject coin_label;

    public void OnEnable()
    {
        score_label.SendMessage("setText", Player.getCurScore().ToString());
        hScore_label.SendMessage("setText", Player.getHighScore().ToString());
        dis_label.SendMessage("setText", Player.distance.ToString());
        // Time is rounded to a whole number before it is shown, so 12.6 appears as 13.
        time_label.SendMessage("setText", Math.Round(Player.time).ToString());
        coin_label.SendMessage("setText", Player.coins.ToString());
    }

    public virtual void Main()
    {
    }
}
