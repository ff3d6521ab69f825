/*
 * Runs the car-selection screen. Awake scales the root to the 480x800 layout and publishes the
 * static instance; Start plays the selection music and has Carshower show car 1, while the arrow
 * buttons step through cars via Carshower. changeSelect redraws stats, coins, price, markers and
 * buttons for Carshower.selecetIndex, and the buy button unlocks a car only after checkCoins has
 * taken its price from the saved coins. Throughout, carIsLock returning true is treated as owned:
 * it shows OWNED and the Play button.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SelectCarUI : MonoBehaviour
{
    public GameObject ACC_label;
    public GameObject SPD_label;
    public GameObject LIFE_label;
    public GameObject CTRL_label;
    public GameObject CoinNum_label;
    public GameObject Price_label;
    public GameObject Buy_Button;
    public GameObject Play_Button;
    public GameObject[] Points;
    public GameObject[] locks;
    public GameObject[] names;
    [NonSerialized]
    public static SelectCarUI instance;

    /// <summary>
    /// Each axis is scaled separately against 480x800, e.g. a 960x1600 screen gives a scale of (2,
    /// 2); the instance field holds whichever SelectCarUI woke last.
    /// </summary>
    public virtual void Awake()
    {
        instance = this;
        float scl_x;
        float scl_y;
        //适配屏幕
        scl_x = UnityEngine.Screen.width / 480f;
        gameObject.transform.localScale = new Vector3(scl_x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
        scl_y = UnityEngine.Screen.height / 800f;
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, scl_y, gameObject.transform.localScale.z);
    }

    public virtual void Start()
    {
        SoundManager.playBGM(SoundManager.SELECT);
        // Selection starts on car 1; car indices are 1-based here.
        Carshower.selecetIndex = 1;
        Carshower.instance().tweenCar();
    }

    public virtual void onNextClick()
    {
        Carshower.instance().nextCar();
    }

    public virtual void onPrevClick()
    {
        Carshower.instance().prevCar();
    }

    public virtual void onBuyClick()
    {
        // checkCoins has already deducted and saved the price by the time unlockCar runs, so both
        // steps happen together or not at all.
        if (checkCoins())
            GameConfig.unlockCar();
    }

    public virtual void onBackClick()
    {
        UnityEngine.Application.LoadLevel(0);
    }

    public virtual void onPlayClick()
    {
        UnityEngine.Application.LoadLevel(2);
    }

    /// <summary>
    /// Buys the selected car when the saved coins cover its price, deducting the price; a failed
    /// purchase leaves the coins untouched.
    /// </summary>
    private bool checkCoins()
    {
        object entry = AssetsManager.carData[Carshower.selecetIndex];
        // A carData entry that is not already a CarModel is converted through the Boo runtime
        // before the cast.
        if (!(entry is CarModel)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(CarModel));
        CarModel car = (CarModel)entry;
        if (car == null)
            return false;
        int coins = PlayerPrefs.GetInt("coins");
        // The price is stored as a string and parsed again for both the comparison and the
        // deduction.
        if (coins >= UnityBuiltins.parseInt(car.price))
        {
            coins -= UnityBuiltins.parseInt(car.price);
            PlayerPrefs.SetInt("coins", coins);
            return true;
        }
        return false;
    }

    public virtual IEnumerator changeSelect()
    {
        // With no car data loaded, or no entry for the index, nothing on screen is changed.
        if (AssetsManager.carData == null)
            yield break;
        object entry = AssetsManager.carData[Carshower.selecetIndex];
        if (!(entry is CarModel)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(CarModel));
        CarModel carData = (CarModel)entry;
        if (carData == null)
            yield break;
        // Car stats are shown as fill bars in fifths, e.g. a stat of 3 fills 0.6.
        ACC_label.SendMessage("setFillValue", UnityBuiltins.parseInt(carData.aSpeed) * 0.2f);
        SPD_label.SendMessage("setFillValue", UnityBuiltins.parseInt(carData.maxSpeed) * 0.2f);
        LIFE_label.SendMessage("setFillValue", UnityBuiltins.parseInt(carData.life) * 0.2f);
        CTRL_label.SendMessage("setFillValue", UnityBuiltins.parseInt(carData.control) * 0.2f);
        // Adding string.Empty turns the saved coin count into the label text.
        CoinNum_label.SendMessage("setText", PlayerPrefs.GetInt("coins") + string.Empty);
        // An owned car shows "OWNED"; otherwise the price is shown with a "COIN: " prefix.
        Price_label.SendMessage("setText", !AssetsManager.carIsLock(Carshower.selecetIndex) ? "COIN: " + carData.price : "OWNED");
        int num = 1;
        // Walks car indices 1 to Points.Length, mapping each to array slot num - 1; locks and
        // names must be at least as long as Points.
        while (true)
        {
            if (num <= Points.Length)
            {
                locks[num - 1].SetActiveRecursively(!AssetsManager.carIsLock(num));
                if (num == Carshower.selecetIndex)
                {
                    Play_Button.SetActiveRecursively(AssetsManager.carIsLock(num));
                    Buy_Button.SetActiveRecursively(!AssetsManager.carIsLock(num));
                    names[num - 1].SetActiveRecursively(AssetsManager.carIsLock(num));
                    Points[num - 1].SetActiveRecursively(true);
                }
                else
                {
                    names[num - 1].SetActiveRecursively(false);
                    Points[num - 1].SetActiveRecursively(false);
                }
                num++;
                continue;
            }
            break;
        }
        // The lock overlay is updated half a second later, after the selection change settles.
        yield return new WaitForSeconds(0.5f);
        // The overlay is made fully transparent for an owned car and fully opaque otherwise.
        int a = AssetsManager.carIsLock(Carshower.selecetIndex) ? 0 : 1;
        // Color is a struct, so it is copied, its alpha changed, and then written back to the
        // guiTexture for the change to take effect.
        Color lockColor = GameObject.Find("LockMC").guiTexture.color;
        lockColor.a = a;
        GameObject.Find("LockMC").guiTexture.color = lockColor;
        changeTips();
    }

    private void changeTips()
    {
    }

    public virtual void Main()
    {
    }
}
