/*
 * Wraps the native bridge MetaUnity.invokeMeta, with each public method sending a fixed integer
 * code plus a string payload, often a small JSON object built with string.Format. On Start it
 * creates the AdsMgr and SocialMgr singletons. An interstitial request carries a page label, a
 * position ("1" before, "2" after) and a gapEnable flag. For Mode and Over the label depends on
 * the current ResMgr.gamemode. Most methods discard the bridge's return value, while HasVideo and
 * InvokeMeta pass it back.
 */
using XFramework;



public class PluginMgr : XMonoSingleton<PluginMgr>
{
	#region Private Members
	
	/// <summary>
	/// The constructor is protected, so other classes cannot construct it with new; Services adds
	/// it as a component instead.
	/// </summary>
	protected PluginMgr() 
	{
	}
	
	#endregion
	
	#region Public Interfaces


    /// <summary>
    /// Unity calls Start once before this component's first Update, and that is when the ad and
    /// social managers are created.
    /// </summary>
    void Start()
    {
        XSingleton<AdsMgr>.Instance.Create();
        XSingleton<SocialMgr>.Instance.Create();
    }

    /// <summary>
    /// Returns the placement JSON for one of six MSLocation keys, and every other key, including
    /// the empty default, returns string.Empty. Example: MSLocationPauseAfter yields
    /// {"page":"Pause","position":"2","gapEnable":"true"}, where the doubled braces in the format
    /// string produce literal braces.
    /// </summary>
    public string GetMsg(string msg = "")
    {
        string param = string.Empty;
        switch (msg)
        {
            case PluginCode.MSLocationHomeBefore:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "StartOnce", "1", "false");
                break;
            case PluginCode.MSLocationHomeAfter:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "StartOnce", "2", "false");
                break;
            case PluginCode.MSLocationPauseBefore:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "Pause", "1", "true");
                break;
            case PluginCode.MSLocationPauseAfter:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "Pause", "2", "true");
                break;
            case PluginCode.MSLocationOverBefore:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "1", "true");
                break;
            case PluginCode.MSLocationOverAfter:
                param = string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "2", "true");
                break;
        }
        return param;
    }

    /// <summary>
    /// Sends one interstitial request for the given page. For "Mode" and "Over", RBGBall uses the
    /// Short labels, while Classic, Advanced, Game1010 and CatchCup use the Long ones, and any
    /// other game mode sends nothing. "Pause" ignores the mode. Start pages send gapEnable false,
    /// while Over and Pause send true. Any other page string sends nothing, and the comparisons are
    /// case-sensitive.
    /// </summary>
    public void SelectInterstitial(bool isBefore, string page)
    {
        if ("Mode" == page)
        {
            switch (ResMgr.gamemode)
            {
                case GameMode.Classic:
                case GameMode.Advanced:
                case GameMode.Game1010:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongStartOnce", "1", "false"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongStartOnce", "2", "false"));
                    break;
                case GameMode.RBGBall:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "ShortStartOnce", "1", "false"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "ShortStartOnce", "2", "false"));
                    break;
                case GameMode.CatchCup:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongStartOnce", "1", "false"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongStartOnce", "2", "false"));
                    break;
            }
        }
        if ("Over" == page)
        {
            switch (ResMgr.gamemode)
            {
                case GameMode.Classic:
                case GameMode.Advanced:
                case GameMode.Game1010:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "1", "true"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "2", "true"));
                    break;
                case GameMode.RBGBall:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "ShortGameOver", "1", "true"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "ShortGameOver", "2", "true"));
                    break;
                case GameMode.CatchCup:
                    if (isBefore)
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "1", "true"));
                    else
                        MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "LongGameOver", "2", "true"));
                    break;
            }
        }
        if ("Pause" == page)
        {
                if (isBefore)
                    MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "Pause", "1", "true"));
                else
                    MetaUnity.invokeMeta(1048579, string.Format("{{\"page\":\"{0}\",\"position\":\"{1}\",\"gapEnable\":\"{2}\"}}", "Pause", "2", "true"));
        }
    }

    /// <summary>
    /// Shows the interstitial.
    /// </summary>
    public void ShowInterstitial(string page)
    {
        // The before request goes first and the after request follows at once, so one call makes
        // two bridge calls, with position "1" and then "2".
        SelectInterstitial(true, page);
        SelectInterstitial(false, page);
    }

    /// <summary>
    /// Hases the video.
    /// </summary>
    /// <param name="page">Page.</param>
    public string HasVideo(string page)
    {
        // Returns whatever string the bridge gives back, with the page passed through unchanged.
        return MetaUnity.invokeMeta(2097153, page);
    }

    /// <summary>
    /// Shows the video.
    /// </summary>
    /// <param name="page">Page.</param>
    public void ShowVideo(string page)
    {
        MetaUnity.invokeMeta(2097154, page);
    }

    public void LevelAnalyse()
    {
    }

    public void ShowRank()
    {
        MetaUnity.invokeMeta(13631495, string.Empty);
    }

    public void ShowRate()
    {
        MetaUnity.invokeMeta(13631491, string.Empty);
    }


    public void OnBackButton()
    {

    }

    /// <summary>
    /// Shows the banner.
    /// </summary>
    public void ShowBanner()
    {
        MetaUnity.invokeMeta(1, string.Empty);
    }
    /// <summary>
    /// Hides the banner.
    /// </summary>
    public void HideBanner()
    {
        MetaUnity.invokeMeta(2, string.Empty);
    }
	
	/// <summary>
	/// Maps the level event to its bridge code and sends levelKey as the payload. A levelEvent that
	/// matches none of the three level constants sends nothing.
	/// </summary>
	public void UmengAnalyse(string levelKey, string levelEvent)
	{
		switch (levelEvent)
		{
		case PluginCode.MSStartLevel:MetaUnity.invokeMeta(8388612, levelKey);break;
		case PluginCode.MSFinishLevel:MetaUnity.invokeMeta(8388613, levelKey);break;
		case PluginCode.MSFailLevel:MetaUnity.invokeMeta(8388614, levelKey);break;
		}
	}

    public void UploadScore(string categoryID, int bestScore)
    {
        // The score is written as a quoted string: categoryID "UMID_CLASSIC" with bestScore 120
        // gives {"category":"UMID_CLASSIC","score":"120"}. categoryID is inserted as is, with no
        // escaping.
        string msg = string.Format("{{\"category\":\"{0}\",\"score\":\"{1}\"}}", categoryID, bestScore);
        MetaUnity.invokeMeta(13631496, msg);
    }

    #endregion

    /// <summary>
    /// Generic passthrough for any code and payload that returns the bridge result, with msg
    /// defaulting to an empty string.
    /// </summary>
    public string InvokeMeta(int type, string msg = "")
    {
        return MetaUnity.invokeMeta(type, msg);
    }
}
