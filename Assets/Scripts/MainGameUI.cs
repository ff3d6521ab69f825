/*
 * Drives the in-game HUD and its overlay panels over a run, reading and writing static Player
 * state. Awake stores the instance and stretches the root to the screen. Start hides the overlays,
 * parks the pause, rank and game-over panels one screen width to the right, and resets the game.
 * Update runs only while gameState is Normal and refreshes the gauges and labels about 30 times
 * per second. Button handlers change gameState and slide panels with iTween or by setting
 * localPosition, while the coroutines time the countdown and the 10-second power-up icons.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MainGameUI : MonoBehaviour
{
    public GameObject mainGamePanel;
    public GameObject pausePanel;
    public GameObject rankListPanel;
    public GameObject gameOverPanel;
    public GameObject readyPanel;
    public GameObject left_Fill;
    public GameObject right_Fill;
    public GameObject life_Fill;
    public GameObject score_label;
    public GameObject time_label;
    public GameObject dis_label;
    public GameObject coin_label;
    public GameObject speed_label;
    public GameObject hurtScreen;
    public GameObject itemIcon1;
    public GameObject itemIcon2;
    public GameObject arrow;
    public GameObject touchTips;
    public GameObject addScoreTip;
    private float frameTime;
    private float frame;
    [NonSerialized]
    public static MainGameUI instance;
    private bool isTips;

    public virtual void Awake()
    {
        instance = this;
        float scl_x;
        float scl_y;
        //适配屏幕
        scl_x = UnityEngine.Screen.width / 480f;
        // Stretches the root so a layout built at 480 by 800 fills the screen; a 960-wide screen
        // gives an x scale of 2. The x and y scales are set independently, so the aspect ratio
        // follows the screen.
        gameObject.transform.localScale = new Vector3(scl_x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        scl_y = UnityEngine.Screen.height / 800f;
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, scl_y, gameObject.transform.localScale.z);
    }

    public virtual void Start()
    {
        // Life times 0.333 gives the fill fraction: life 3 gives 0.999 and life 1 gives about a
        // third.
        life_Fill.SendMessage("setFillValue", Player.life * 0.333f);
        hurtScreen.SetActiveRecursively(false);
        itemIcon1.SetActiveRecursively(false);
        itemIcon2.SetActiveRecursively(false);
        pausePanel.SetActiveRecursively(false);
        rankListPanel.SetActiveRecursively(false);
        gameOverPanel.SetActiveRecursively(false);
        readyPanel.SetActiveRecursively(false);
        touchTips.SetActiveRecursively(false);
        // The overlays are parked at x = Screen.width, off to the right; the slide tweens move
        // them to x 0 and back to this same x.
        pausePanel.transform.localPosition = new Vector3(UnityEngine.Screen.width, pausePanel.transform.localPosition.y, pausePanel.transform.localPosition.z);
        rankListPanel.transform.localPosition = new Vector3(UnityEngine.Screen.width, rankListPanel.transform.localPosition.y, rankListPanel.transform.localPosition.z);
        gameOverPanel.transform.localPosition = new Vector3(UnityEngine.Screen.width, gameOverPanel.transform.localPosition.y, gameOverPanel.transform.localPosition.z);
        Player.resetGame();
    }

    public virtual void onRateClick()
    {

    }

    public virtual void onMoreClick()
    {

    }

    public virtual void onSelectClick()
    {
        // Coins are saved before scene index 1 is loaded, because a non-additive LoadLevel tears
        // down this scene.
        Player.savePlayerCoin();
        UnityEngine.Application.LoadLevel(1);
    }

    public virtual void onMainClick()
    {
        Player.savePlayerCoin();
        UnityEngine.Application.LoadLevel(0);
    }

    public virtual void onResumeClick()
    {
        // State goes back to Normal before the pause panel is hidden, so Update resumes refreshing
        // the HUD.
        Player.gameState = Constant.State_Normal;
        gameResurm();
    }

    /// <summary>
    /// Slides back to x 0 whichever panel onScoreClick pushed left, and moves the rank list out to
    /// the right. The 0.6 s wait outlasts the 0.5 s tween before the list is deactivated. Being a
    /// coroutine, it runs only when started with StartCoroutine.
    /// </summary>
    public virtual IEnumerator onRankBackClick()
    {
        if (Player.gameState == Constant.State_Pause)
        {
            pausePanel.SetActiveRecursively(true);
            Hashtable pauseHash = new Hashtable();
            pauseHash.Add("x", 0);
            pauseHash.Add("time", 0.5f);
            iTween.moveTo(pausePanel, pauseHash);
        }
        else if (Player.gameState == Constant.State_Gameover)
        {
            gameOverPanel.SetActiveRecursively(true);
            Hashtable overHash = new Hashtable();
            overHash.Add("x", 0);
            overHash.Add("time", 0.5f);
            iTween.moveTo(gameOverPanel, overHash);
        }
        Hashtable rankHash = new Hashtable();
        rankHash.Add("x", UnityEngine.Screen.width);
        rankHash.Add("time", 0.5f);
        iTween.moveTo(rankListPanel, rankHash);
        yield return new WaitForSeconds(0.6f);
        rankListPanel.SetActiveRecursively(false);
    }

    public virtual void onScoreClick()
    {
        // The rank list is activated first so it is visible while it slides in from its parked x,
        // while the panel behind it leaves one screen width to the left.
        rankListPanel.SetActiveRecursively(true);
        if (Player.gameState == Constant.State_Pause)
        {
            Hashtable pauseHash = new Hashtable();
            pauseHash.Add("x", -UnityEngine.Screen.width);
            pauseHash.Add("time", 0.5f);
            iTween.moveTo(pausePanel, pauseHash);
        }
        else if (Player.gameState == Constant.State_Gameover)
        {
            Hashtable overHash = new Hashtable();
            overHash.Add("x", -UnityEngine.Screen.width);
            overHash.Add("time", 0.5f);
            iTween.moveTo(gameOverPanel, overHash);
        }
        Hashtable rankHash = new Hashtable();
        rankHash.Add("x", 0);
        rankHash.Add("time", 0.5f);
        iTween.moveTo(rankListPanel, rankHash);
    }

    public virtual void onPauseClick()
    {
        Player.gameState = Constant.State_Pause;
        gamePause();
    }

    public virtual void onSoundClick()
    {
        SoundManager.setSoundPlay(!SoundManager.isSoundPlay);
    }

    public virtual void gamePause()
    {
        pausePanel.SetActiveRecursively(true);
        // The pause panel appears at x 0 at once, with no tween, unlike the rank-list path.
        pausePanel.transform.localPosition = new Vector3(0, pausePanel.transform.localPosition.y, pausePanel.transform.localPosition.z);
    }

    public virtual void gameResurm()
    {
        pausePanel.transform.localPosition = new Vector3(UnityEngine.Screen.width, pausePanel.transform.localPosition.y, pausePanel.transform.localPosition.z);
        pausePanel.SetActiveRecursively(false);
    }


    public virtual void onAgainClick()
    {
        // Resets Player state, then parks the game-over panel off to the right and hides it.
        Player.resetGame();
        gameOverPanel.transform.localPosition = new Vector3(UnityEngine.Screen.width, gameOverPanel.transform.localPosition.y, gameOverPanel.transform.localPosition.z);
        gameOverPanel.SetActiveRecursively(false);
    }

    public virtual void Update()
    {
        // Nothing below runs outside Normal state, so pause, ready and game over freeze the HUD,
        // the hurt overlay and the touch tip.
        if (Player.gameState == Constant.State_Normal)
        {
            // isTips latches true on the first touch and is never cleared in this class, so the
            // touch tip stays hidden from then on.
            if (Input.touchCount > 0)
                isTips = true;
            touchTips.SetActiveRecursively(!isTips);

            frameTime += Time.deltaTime;
            // Frame time is accumulated, and the HUD refreshes once it passes 1/30 s, about 30
            // times per second, rather than every frame.
            if (frameTime >= 0.033333335f)
            {
                // Speed is the ratio times 100 plus, unless invincible, the integer Random.Range
                // result of -1 or 0. For example, ratio 1.6 gives 160 or 159, a gauge of 0.5 or
                // about 0.497, and a needle angle near -75 degrees.
                float speed = Player.getRatio() * 100f + (!Player.invincible ? UnityEngine.Random.Range(-1, 1) : 0);
                float gauge = speed / 320f;
                float needleAngle = -gauge * 150;
                arrow.transform.localEulerAngles = new Vector3(arrow.transform.localEulerAngles.x, arrow.transform.localEulerAngles.y, needleAngle);//跑车指针


                left_Fill.SendMessage("setFillValue", gauge);
                right_Fill.SendMessage("setFillValue", gauge);
                life_Fill.SendMessage("setFillValue", Player.life * 0.333f);
                score_label.SendMessage("setText", Player.getCurScore().ToString());
                time_label.SendMessage("setText", Math.Round(Player.time).ToString());
                dis_label.SendMessage("setText", Player.distance.ToString());
                coin_label.SendMessage("setText", "x" + Player.coins);
                speed_label.SendMessage("setText", Math.Round(speed).ToString());
                frameTime = 0;
                // From 7 to 10 seconds after a power-up began, a warning sound plays on every
                // refresh; this ends as the 10-second waits in getInvisible and getMegnet run out.
                // Outside that window, frame resets to 0.
                if (Player.powerupTime > 0 && Time.time - Player.powerupTime > 7 && Time.time - Player.powerupTime < 10)
                {
                    frame++;
                    SoundManager.playSound(SoundManager.DIDI);
                }
                else
                    frame = 0;
            }

            // The hurt overlay mirrors Player.getHurt on every Normal-state frame.
            if (Player.getHurt)
                hurtScreen.SetActiveRecursively(true);
            else
                hurtScreen.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Shifts p by (240, 400), half of the 480 by 800 layout, into panel-centered coordinates, so
    /// (240, 400) becomes (0, 0). The tip is then placed 10 units higher.
    /// </summary>
    public virtual void getHitScore(Vector3 p)
    {
        p -= new Vector3(240, 400, 0);
        p.z = 0;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(addScoreTip, Vector3.zero, Quaternion.identity);
        // The tip is parented to the main panel before scale and position are set, so the 32 by 32
        // size and the offset are local to that panel.
        go.transform.parent = mainGamePanel.transform;
        go.transform.localScale = new Vector3(32, go.transform.localScale.y, go.transform.localScale.z);
        go.transform.localScale = new Vector3(go.transform.localScale.x, 32, go.transform.localScale.z);
        go.transform.localScale = new Vector3(go.transform.localScale.x, go.transform.localScale.y, 1);
        go.transform.localPosition = p - new Vector3(0, -10, 0);
    }

    public virtual void onEscClick()
    {
        // Escape toggles between pause and play; in any other state it does nothing.
        if (Player.gameState == Constant.State_Pause)
            onResumeClick();
        else if (Player.gameState == Constant.State_Normal)
            onPauseClick();
    }

    /// <summary>
    /// Shows the ready panel and plays the countdown sound. After 4 s it shows the main panel,
    /// stores gameTime and sets Normal, which is when Update starts refreshing.
    /// </summary>
    public virtual IEnumerator gameStart()
    {
        SoundManager.stopAllSound();
        readyPanel.SetActiveRecursively(true);
        readyPanel.transform.localPosition = new Vector3(0, readyPanel.transform.localPosition.y, readyPanel.transform.localPosition.z);
        SoundManager.playSound(SoundManager.SOUND321);
        yield return new WaitForSeconds(4);
        mainGamePanel.SetActiveRecursively(true);
        itemIcon1.SetActiveRecursively(false);
        itemIcon2.SetActiveRecursively(false);
        touchTips.SetActiveRecursively(false);
        readyPanel.SetActiveRecursively(false);
        Player.gameTime = Time.time;
        Player.gameState = Constant.State_Normal;
    }

    public virtual void gameOver()
    {
        // Switching to Gameover first stops the HUD updates; then the score is saved and the panel
        // is shown at x 0.
        Player.gameState = Constant.State_Gameover;
        GameConfig.saveScore(Player.getCurScore());
        gameOverPanel.SetActiveRecursively(true);
        gameOverPanel.transform.localPosition = new Vector3(0, gameOverPanel.transform.localPosition.y, gameOverPanel.transform.localPosition.z);
    }

    /// <summary>
    /// Sets powerupTime, which drives the 7-to-10 s warning in Update, and shows icon1 in place of
    /// icon2 for 10 s.
    /// </summary>
    public virtual IEnumerator getInvisible()
    {
        Player.powerup_invisible = true;
        Player.powerupTime = Time.time;
        itemIcon1.SetActiveRecursively(true);
        itemIcon2.SetActiveRecursively(false);
        yield return new WaitForSeconds(10);
        itemIcon1.SetActiveRecursively(false);
    }

    public virtual IEnumerator getMegnet()
    {
        // Same timing as getInvisible, but for the magnet, using icon2 in place of icon1.
        Player.powerup_megnet = true;
        Player.powerupTime = Time.time;
        itemIcon1.SetActiveRecursively(false);
        itemIcon2.SetActiveRecursively(true);
        yield return new WaitForSeconds(10);
        itemIcon2.SetActiveRecursively(false);
    }

    public virtual void Main()
    {
    }
}
