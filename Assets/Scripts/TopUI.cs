/*
 * Whenever enabled, sends the first "topNum" entries of GameConfig's top list to the matching
 * labels as setText messages, then shows the saved last score, or 0 if none.
 */
using UnityEngine;

[System.Serializable]
public class TopUI : MonoBehaviour {

    public GameObject[] labels;
    public GameObject lastLabel;

    public virtual void OnEnable() {
        setData();
    }

    private void  setData() {
        var list = GameConfig.getTopList();
        var num = PlayerPrefs.GetInt("topNum");
        var i = 0;
        while(i < num) {
            labels[i].SendMessage("setText", list[i] + "");
            ++i;
        }
        lastLabel.SendMessage("setText", PlayerPrefs.GetInt("lastScore", 0) + "");
    }

	public virtual void Main() {
	}
}
