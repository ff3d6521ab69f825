/*
 * Sets up the start screen and drives its buttons. On wake it registers the scene's audio sources
 * with SoundManager, picks Chinese or English from the system language, stretches this object to
 * the screen against a 480x800 layout, starts the start music and loads the stored config. Button
 * handlers slide the welcome and rank panels sideways with iTween, show or hide the exit
 * confirmation, load scene 1, or quit.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartUI : MonoBehaviour {

    public GameObject welcomePanel;
    public GameObject exitConfirmPanel;
    public GameObject rankPanel;

    public AudioSource buttonBGM;
    public AudioSource startBGM;
    public AudioSource selectBGM;
    public AudioSource defaultRun;
    public AudioSource speedRun;
    public AudioSource coinBGM;
    public AudioSource destryBGM;
    public AudioSource stopBGM;
    public AudioSource didiBGM;
    public AudioSource colliderBGM;
    public AudioSource sound321BGM;	


    public virtual void Awake() {
        SoundManager.setSource(buttonBGM, startBGM, selectBGM, stopBGM, coinBGM, destryBGM, defaultRun, speedRun, didiBGM, colliderBGM, sound321BGM);
        if (Application.systemLanguage == SystemLanguage.Chinese) {
            Constant.CUR_LANGUAGE = Constant.CHINESE;
        } else {
            Constant.CUR_LANGUAGE = Constant.ENGLISH;
        }
        // Each axis is scaled on its own, so the aspect ratio can change: a 960x1600 screen gives
        // a scale of 2 on x and 2 on y, while 960x800 gives 2 on x and 1 on y.
        float tx = Screen.width / 480f;

        Vector3 tempScale = gameObject.transform.localScale;
        tempScale.x = tx;
        gameObject.transform.localScale = tempScale;
        float ty = Screen.height / 800f;
        Vector3 calculateScale = gameObject.transform.localScale;
        calculateScale.y = ty;
        gameObject.transform.localScale = calculateScale;
        SoundManager.playBGM(SoundManager.START);
        GameConfig.getLocalConfig();
    }

    public virtual IEnumerator onRankBackClick() {
        iTween.moveTo(welcomePanel, new Hashtable { { "x", 0 }, { "time", 0.5f } });
        iTween.moveTo(rankPanel, new Hashtable { { "x", Screen.width }, { "time", 0.5f } });
        // The wait matches the 0.5 second tween, so the rank panel is switched off only after it
        // has slid off to the right.
        yield return new WaitForSeconds(0.5f);
        rankPanel.SetActiveRecursively(false);
    }

    public virtual void onScoreClick() {
        // The panel is activated before it tweens, so it is visible as it slides in from the
        // right.
        rankPanel.SetActiveRecursively(true);
        iTween.moveTo(welcomePanel, new Hashtable { { "x", -Screen.width }, { "time", 0.5f } });
        iTween.moveTo(rankPanel, new Hashtable { { "x", 0 }, { "time", 0.5f } });
    }

    public virtual void onPlayClick() {
        Application.LoadLevel(1);
    }

    public virtual void showConfirmExit() {
        exitConfirmPanel.SetActiveRecursively(true);
    }

    public virtual void onExitClick() {
        GameConfig.QuitGame();
    }

    public virtual void onCancelBtnClick() {
        exitConfirmPanel.SetActiveRecursively(false);
    }

    public virtual void onRateBtnClick() {
        GameConfig.QuitGame();
    }
	
	public virtual void onMoreGameClick(){
	}
	
	public virtual void Main() {
	}
}
