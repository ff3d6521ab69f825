using System;

/// <summary>
/// The race's states and the interface languages.
/// </summary>
[Serializable]
public class Constant
{
    public const int State_Ready = 0;
    public const int State_Normal = 1;
    public const int State_Pause = 2;
    public const int State_Gameover = 3;
    public const int CHINESE = 0;
    public const int ENGLISH = 1;
    public static int CUR_LANGUAGE = ENGLISH;
}
