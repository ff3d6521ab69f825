/*
 * Drives the ad bridge from a Unity scene. Awake initializes AdunionIns once. Each OnGUI pass then
 * draws six stacked buttons that forward a placement name or banner position to it. Update quits
 * the app on Escape or Home.
 */
using UnityEngine;

/// <summary>
/// Test screen with one full-width button per ad call, each making its call through AdunionIns.
/// </summary>
public class AdunionEntry : MonoBehaviour
{
    /// <summary>
    /// These timing fields are never read or written.
    /// </summary>
    private long mPreTime;
    private long mCurTime;
    private long mFps;

    void Awake()
    {
        // Must run before any button is pressed, because the show calls use the Java class handles
        // created here.
        AdunionIns.Instance.InitAdunionInsCs();
    }

    void Start()
    {
    }
    void OnGUI()
    {
        // GUILayout.Button returns true only on the frame it is clicked, so each press fires one
        // call; Screen.width makes every button span the screen.
        if (GUILayout.Button("Show game start ad", GUILayout.Height(80),
                            GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("start");
        }
        if (GUILayout.Button("Show game pause ad", GUILayout.Height(80),
                              GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("pause");
        }
        if (GUILayout.Button("Show game exit ad", GUILayout.Height(80),
                              GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("exit");
        }
        if (GUILayout.Button("Show game gift", GUILayout.Height(80),
                             GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gift");
        }
        if (GUILayout.Button("Show default", GUILayout.Height(80),
                             GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("default");
        }
        if (GUILayout.Button("Show banner ad", GUILayout.Height(80),
                             GUILayout.Width(Screen.width)))
        {
            // Passes code 7 to the Java ShowBannerAd method.
            AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_MID_BOTTOM);
        }

        GUILayout.Label("Joymeng adunion for unity.");
    }

    void Update()
    {
        // On Android, Unity reports the back button as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            Application.Quit();
        }
    }
}
