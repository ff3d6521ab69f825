using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MainGameUI : MonoBehaviour
{
    /// <summary>
    /// Attached to the in-race interface root; other scripts reach it through the static instance.
    /// </summary>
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
        scl_x = ((float)UnityEngine.Screen.width / 480f);
        gameObject.transform.localScale = new Vector3((float)scl_x, (float)gameObject.transform.localScale.y, (float)gameObject.transform.localScale.z);
        scl_y = ((float)UnityEngine.Screen.height / 800f);
        gameObject.transform.localScale = new Vector3((float)gameObject.transform.localScale.x, (float)scl_y, (float)gameObject.transform.localScale.z);
    }

    public virtual void Start()
    {
        // The life bar fills in thirds of a three-life maximum.
        life_Fill.SendMessage("setFillValue", Player.life * 0.333f);
        hurtScreen.SetActiveRecursively((bool)false);
        itemIcon1.SetActiveRecursively((bool)false);
        itemIcon2.SetActiveRecursively((bool)false);
        pausePanel.SetActiveRecursively((bool)false);
        rankListPanel.SetActiveRecursively((bool)false);
        gameOverPanel.SetActiveRecursively((bool)false);
        readyPanel.SetActiveRecursively((bool)false);
        touchTips.SetActiveRecursively((bool)false);
        // Side panels wait off screen one screen width to the right and slide in when shown.
        pausePanel.transform.localPosition = new Vector3((float)UnityEngine.Screen.width, (float)pausePanel.transform.localPosition.y, (float)pausePanel.transform.localPosition.z);
        rankListPanel.transform.localPosition = new Vector3((float)UnityEngine.Screen.width, (float)rankListPanel.transform.localPosition.y, (float)rankListPanel.transform.localPosition.z);
        gameOverPanel.transform.localPosition = new Vector3((float)UnityEngine.Screen.width, (float)gameOverPanel.transform.localPosition.y, (float)gameOverPanel.transform.localPosition.z);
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
        // Coins are saved before leaving the race scene so they are kept.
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
        Player.gameState = Constant.State_Normal;
        gameResurm();
    }

    /// <summary>
    /// Slides the ranking panel out and brings back whichever panel opened it; the panel is hidden
    /// only after 0.6 s so the 0.5 s slide finishes first.
    /// </summary>
    public virtual IEnumerator onRankBackClick()
    {
        if (Player.gameState == Constant.State_Pause)
        {
            pausePanel.SetActiveRecursively((bool)true);
            Hashtable pauseHash = new Hashtable();
            pauseHash.Add("x", 0);
            pauseHash.Add("time", 0.5f);
            iTween.moveTo(pausePanel, pauseHash);
        }
        else if (Player.gameState == Constant.State_Gameover)
        {
            gameOverPanel.SetActiveRecursively((bool)true);
            Hashtable overHash = new Hashtable();
            overHash.Add("x", 0);
            overHash.Add("time", 0.5f);
            iTween.moveTo(gameOverPanel, overHash);
        }
        Hashtable rankHash = new Hashtable();
        rankHash.Add("x", UnityEngine.Screen.width);
        rankHash.Add("time", 0.5f);
        iTween.moveTo(rankListPanel, rankHash);
        yield return new WaitForSeconds((float)0.6f);
        rankListPanel.SetActiveRecursively((bool)false);
    }

    public virtual void onScoreClick()
    {
        rankListPanel.SetActiveRecursively((bool)true);
        if (Player.gameState == Constant.State_Pause)
        {
            // The current panel slides off to the left while the ranking panel enters from the
            // right.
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
        // Pause shows its panel at once without a slide.
        pausePanel.SetActiveRecursively((bool)true);
        float local_4;
        local_4 = 0;
        pausePanel.transform.localPosition = new Vector3((float)local_4, (float)pausePanel.transform.localPosition.y, (float)pausePanel.transform.localPosition.z);
    }

    public virtual void gameResurm()
    {
        pausePanel.transform.localPosition = new Vector3((float)UnityEngine.Screen.width, (float)pausePanel.transform.localPosition.y, (float)pausePanel.transform.localPosition.z);
        pausePanel.SetActiveRecursively((bool)false);
    }


    public virtual void onAgainClick()
    {
        Player.resetGame();
        gameOverPanel.transform.localPosition = new Vector3((float)UnityEngine.Screen.width, (float)gameOverPanel.transform.localPosition.y, (float)gameOverPanel.transform.localPosition.z);
        gameOverPanel.SetActiveRecursively((bool)false);
    }

    public virtual void Update()
    {
        if (Player.gameState == Constant.State_Normal)
        {
            // The touch hint stays visible until the first touch of the race, then never returns.
            if (Input.touchCount > 0)
                isTips = true;
            touchTips.SetActiveRecursively(!isTips);

            frameTime += Time.deltaTime;
            // Dashboard values refresh about 30 times a second rather than every frame.
            if (frameTime >= (float)0.033333335f)
            {
                // Speed is the ratio times 100 with a small jitter that is dropped while
                // invincible.
                float local_1 = (float)(Player.getRatio() * 100f + (!Player.invincible ? UnityEngine.Random.Range(-1, 1) : 0));
                // Mapped to a 0-1 gauge over 320 units, and the needle turns up to 150 degrees
                // clockwise; e.g. 160 gives 0.5 and -75 degrees.
                float local_2 = local_1 / 320f;
                float local_3 = -local_2 * 150;
                arrow.transform.localEulerAngles = new Vector3((float)arrow.transform.localEulerAngles.x, (float)arrow.transform.localEulerAngles.y, (float)local_3);//跑车指针


                left_Fill.SendMessage("setFillValue", local_2);
                right_Fill.SendMessage("setFillValue", local_2);
                life_Fill.SendMessage("setFillValue", Player.life * 0.333f);
                score_label.SendMessage("setText", Player.getCurScore().ToString());
                time_label.SendMessage("setText", Math.Round(Player.time).ToString());
                dis_label.SendMessage("setText", Player.distance.ToString());
                coin_label.SendMessage("setText", "x" + Player.coins);
                speed_label.SendMessage("setText", Math.Round(local_1).ToString());
                frameTime = (float)0;
                if (Player.powerupTime > 0 && Time.time - Player.powerupTime > 7 && Time.time - Player.powerupTime < 10)
                {
                    frame++;
                    SoundManager.playSound(SoundManager.DIDI);
                }
                else
                    frame = 0;
            }

            if (Player.getHurt)
                hurtScreen.SetActiveRecursively((bool)true);
            else
                hurtScreen.SetActiveRecursively((bool)false);
        }

    }

    public virtual void getHitScore(Vector3 p)
    {
        // Shifts the point by half the 480x800 layout, e.g. (300,500) becomes (60,100); the tip is
        // then placed 10 units higher.
        p -= new Vector3((float)240, (float)400, (float)0);
        p.z = (float)0;
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(addScoreTip, Vector3.zero, Quaternion.identity);
        go.transform.parent = mainGamePanel.transform;
        go.transform.localScale = new Vector3((float)32, go.transform.localScale.y, go.transform.localScale.z);
        go.transform.localScale = new Vector3((float)go.transform.localScale.x, (float)32, (float)go.transform.localScale.z);
        int local_7 = 1;
        go.transform.localScale = new Vector3((float)go.transform.localScale.x, go.transform.localScale.y, local_7);
        go.transform.localPosition = p - new Vector3((float)0, (float)-10, (float)0);
    }

    public virtual void onEscClick()
    {
        if (Player.gameState == Constant.State_Pause)
            onResumeClick();
        else if (Player.gameState == Constant.State_Normal)
            onPauseClick();
    }

    /// <summary>
    /// Shows the 3-2-1 panel and switches to normal play after 4 s, matching the four one-second
    /// steps in ReadyUI.
    /// </summary>
    public virtual IEnumerator gameStart()
    {
        SoundManager.stopAllSound();
        readyPanel.SetActiveRecursively((bool)true);
        int local_5;
        local_5 = 0;
        readyPanel.transform.localPosition = new Vector3((float)local_5, (float)readyPanel.transform.localPosition.y, (float)readyPanel.transform.localPosition.z);
        SoundManager.playSound(SoundManager.SOUND321);
        yield return new WaitForSeconds((float)4);
        mainGamePanel.SetActiveRecursively((bool)true);
        itemIcon1.SetActiveRecursively((bool)false);
        itemIcon2.SetActiveRecursively((bool)false);
        touchTips.SetActiveRecursively((bool)false);
        readyPanel.SetActiveRecursively((bool)false);
        // Race time is measured from here, after the countdown.
        Player.gameTime = Time.time;
        Player.gameState = Constant.State_Normal;
    }

    public virtual void gameOver()
    {
        Player.gameState = Constant.State_Gameover;
        GameConfig.saveScore(Player.getCurScore());
        gameOverPanel.SetActiveRecursively((bool)true);
        float local_6;
        local_6 = 0;
        gameOverPanel.transform.localPosition = new Vector3((float)local_6, (float)gameOverPanel.transform.localPosition.y, (float)gameOverPanel.transform.localPosition.z);
    }

    /// <summary>
    /// Each power-up shows its own icon for 10 s; taking another power-up hides the first icon.
    /// </summary>
    public virtual IEnumerator getInvisible()
    {
        Player.powerup_invisible = true;
        Player.powerupTime = Time.time;
        itemIcon1.SetActiveRecursively((bool)true);
        itemIcon2.SetActiveRecursively((bool)false);
        yield return new WaitForSeconds((float)10);
        itemIcon1.SetActiveRecursively((bool)false);
    }

    public virtual IEnumerator getMegnet()
    {
        Player.powerup_megnet = true;
        Player.powerupTime = Time.time;
        itemIcon1.SetActiveRecursively((bool)false);
        itemIcon2.SetActiveRecursively((bool)true);
        yield return new WaitForSeconds((float)10);
        itemIcon2.SetActiveRecursively((bool)false);
    }

    public virtual void Main()
    {
    }
}
