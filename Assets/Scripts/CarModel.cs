using System;

/// <summary>
/// One car of the car table; the stats run from 1 to 5.
/// </summary>
[Serializable]
public class CarModel
{
    public string price;
    public string aSpeed;
    public string maxSpeed;
    public string life;
    public string control;
}
