/*
 * Wraps two Java classes behind a lazily created singleton so Unity scripts can show ads and open
 * links on Android. InitAdunionInsCs must be called first: it looks up both classes and hands each
 * one the current Unity activity. Every other method only forwards its argument to a static Java
 * method.
 */
using UnityEngine;

public class AdunionIns
{

	private static AdunionIns mInstance = null;

	private AndroidJavaClass mAdUnionCls = null;
    private AndroidJavaClass linkTool = null;

    public AdunionIns()
	{

	}
   static AdunionIns()
    {
     
    }

	public static AdunionIns Instance
	{
		get{
			if(mInstance == null)
			{
				mInstance = new AdunionIns();
			}
			return mInstance;
		}
	}
	
	public void InitAdunionInsCs()
	{
		mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");
        linkTool = new AndroidJavaClass("com.AldeTor.ASDIH.Crazymoto3D.LinkTool");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // currentActivity is the Android activity hosting the Unity player, and both Java init
        // methods receive it.
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        
			mAdUnionCls.CallStatic("InitAdunionUnity",jo);
            linkTool.CallStatic("InitLinkTool",jo);
        
    }



    public void LinkByDefaultBrowser(string url)
    {
        linkTool.CallStatic("LinkByDefaultBrowser", url);
    }
    public void DetailByGooglePlay(string url)
    {
        linkTool.CallStatic("DetailByGooglePlay", url);
    }

    public void ShowFullScreenAdCs(string adpoint)
    {
			mAdUnionCls.CallStatic("ShowAd",adpoint);
		
	}

	public void ShowBannerAdCs(int position)
	{
			mAdUnionCls.CallStatic("ShowBannerAd",position);
		
	}

	public void CloseBannerAdCs()
	{
		
			mAdUnionCls.CallStatic("CloseBannerAd");
		
	}

	public void DestroyAdsCs()
	{
		
			mAdUnionCls.CallStatic("DestroyAds");
		
	}

}
