using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The select scene's car display: its cars stand one Screen.width apart, car 1 at 0.
/// </summary>
[Serializable]
public class Carshower : MonoBehaviour
{
    public static int selecetIndex = 1;
    private static Carshower current;

    public virtual void Awake()
    {
        current = this;
    }

    public static Carshower instance()
    {
        return current;
    }

    public virtual void nextCar()
    {
        if (selecetIndex < AssetsManager.carData.Count)
            selecetIndex++;
        tweenCar();
    }

    public virtual void prevCar()
    {
        if (selecetIndex > 1)
            selecetIndex--;
        tweenCar();
    }

    /// <summary>
    /// Slides the selected car to the front and shows its stats.
    /// </summary>
    public virtual void tweenCar()
    {
        Hashtable carHash = new Hashtable();
        carHash.Add("x", -(selecetIndex - 1) * Screen.width);
        carHash.Add("time", 0.5f);
        iTween.moveTo(gameObject, carHash);
        SelectCarUI.instance.StartCoroutine(SelectCarUI.instance.changeSelect());
    }
}
