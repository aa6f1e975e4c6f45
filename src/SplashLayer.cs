/*
 * Splash screen that hides the banner, then after 2.5 seconds opens the home layer and reports the
 * home page through MetaUnity.
 */
using UnityEngine;

public class SplashLayer : XFramework.XLayer
{
	// Use this for initialization
	void Start ()
	{
        XFramework.XMonoSingleton<PluginMgr>.Instance.HideBanner();

        Invoke("StartJump", 2.5f);
	}

    void StartJump()
    {
        XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.HomeLayer);
        MetaUnity.invokeMeta((int)U3M.MetaMethodType.SetSceneID, "{\"page\":\"home\"}");
    }
}
