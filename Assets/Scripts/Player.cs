using System;
using UnityEngine;

/// <summary>
/// The race's state, all static. The race's own driving code (bike, road, collisions) sets the
/// distance, coins, score, speed ratio, life, getHurt and invincible.
/// </summary>
[Serializable]
public class Player
{
    public static int gameState;
    public static int life = 3;
    public static int distance;
    public static int coins;
    public static int score;
    public static float ratio;
    public static bool invincible;
    public static bool getHurt;
    public static float powerupTime;
    public static float gameTime;
    public static bool powerup_invisible;
    public static bool powerup_megnet;

    /// <summary>
    /// Seconds since the countdown ended (MainGameUI.gameStart sets gameTime).
    /// </summary>
    public static float time
    {
        get { return Time.time - gameTime; }
    }

    public static int getCurScore()
    {
        return score;
    }

    public static float getRatio()
    {
        return ratio;
    }

    public static int getHighScore()
    {
        int[] top = GameConfig.getTopList();
        return top.Length > 0 ? top[0] : 0;
    }

    public static void savePlayerCoin()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coins);
    }

    /// <summary>
    /// A new race from the countdown on.
    /// </summary>
    public static void resetGame()
    {
        life = 3;
        score = 0;
        distance = 0;
        coins = 0;
        invincible = false;
        getHurt = false;
        powerupTime = 0;
        powerup_invisible = false;
        powerup_megnet = false;
        gameState = Constant.State_Ready;
        MainGameUI.instance.StartCoroutine(MainGameUI.instance.gameStart());
    }
}
