using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AssetsManager
{
    /// <summary>
    /// The cars, car i under key i, from 1.
    /// </summary>
    public static Hashtable carData;

    /// <summary>
    /// True when car i is owned: car 1 from the start, the others once bought.
    /// </summary>
    public static bool carIsLock(int i)
    {
        return i == 1 || PlayerPrefs.GetInt("car" + i) == 1;
    }
}
