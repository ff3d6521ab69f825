using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameConfig
{
    /// <summary>
    /// Reads the carData resource: one car a line, price, aSpeed, maxSpeed, life and control.
    /// </summary>
    public static void getLocalConfig()
    {
        TextAsset data = (TextAsset)Resources.Load("carData");
        AssetsManager.carData = new Hashtable();
        foreach (string line in data.text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] values = line.Split(',');
            CarModel car = new CarModel();
            car.price = values[0];
            car.aSpeed = values[1];
            car.maxSpeed = values[2];
            car.life = values[3];
            car.control = values[4];
            AssetsManager.carData[AssetsManager.carData.Count + 1] = car;
        }
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// The saved best scores, best first.
    /// </summary>
    public static int[] getTopList()
    {
        int[] list = new int[PlayerPrefs.GetInt("topNum")];
        for (int i = 0; i < list.Length; i++)
            list[i] = PlayerPrefs.GetInt("top" + i);
        return list;
    }

    /// <summary>
    /// A finished race's score becomes the last score and enters the best five.
    /// </summary>
    public static void saveScore(int score)
    {
        PlayerPrefs.SetInt("lastScore", score);
        List<int> list = new List<int>(getTopList());
        list.Add(score);
        list.Sort((a, b) => b.CompareTo(a));
        int num = Math.Min(list.Count, 5);
        for (int i = 0; i < num; i++)
            PlayerPrefs.SetInt("top" + i, list[i]);
        PlayerPrefs.SetInt("topNum", num);
    }

    public static void unlockCar()
    {
        PlayerPrefs.SetInt("car" + Carshower.selecetIndex, 1);
        SelectCarUI.instance.StartCoroutine(SelectCarUI.instance.changeSelect());
    }
}
