/*
 * Mode-selection screen. On entry it hides the banner and fills five best-score labels from
 * RecordMgr. Each choose button stores the mode in ResMgr.gamemode, logs an analytics start event
 * and begins the close animation. The target screen is kept in _nextLayerControl and acted on only
 * in OnAnimCloseFinish, so it must be set before the close animation ends. _adsOrNot counts mode
 * choices and controls whether closing shows an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ModeLayer : XFramework.XLayer
{
    //UI
    public Text _txBest;
    public Text _txBestAdvanced;
    public Text _txBestRBG;
    public Text _txBest1010;
    public Text _txBestCatchCup;

    /// <summary>
    /// Selects the action taken after the close animation: 0 opens the game layer, 1 opens home, 2
    /// opens RBG, 3 destroys all UIManager UIs, and 4 opens CatchCup.
    /// </summary>
    private int _nextLayerControl = 0;

    private int _adsOrNot = 0;//当前是否播放广告
    //0出现插屏 other不出现插屏

    public override void InitSize()
    {
        base.InitSize();
    }

    /// <summary>
    /// 进入界面
    /// </summary>
    public override void EventEnterLayer()
    {
        base.EventEnterLayer();
        // Turned on for the enter animation; OnAnimEnterFinish turns it off again.
        GetComponent<Animator>().enabled = true;

        XFramework.XMonoSingleton<PluginMgr>.Instance.HideBanner();

        int best = XFramework.XSingleton<RecordMgr>.Instance.ReadIntConfig("score", 0);
        int bestAdvanced = XFramework.XSingleton<RecordMgr>.Instance.ReadIntConfig("scoreAdvanced", 0);
        int bestRBG = XFramework.XSingleton<RecordMgr>.Instance.ReadIntConfig("bestScoreRBG", 0);
        int best1010 = XFramework.XSingleton<RecordMgr>.Instance.ReadIntConfig("totalScore1010", 0);
        int bestCatchCup = XFramework.XSingleton<RecordMgr>.Instance.BestScoreCatchCup;

        ShowBestScore(_txBest, best);
        ShowBestScore(_txBestAdvanced, bestAdvanced);
        ShowBestScore(_txBestRBG, bestRBG);
        ShowBestScore(_txBest1010, best1010);
        ShowBestScore(_txBestCatchCup, bestCatchCup);
    }

    private void ShowBestScore(Text text, int score)
    {
        text.enabled = true;
        // A stored 0 means no score yet, so it shows "--"; otherwise the int is concatenated into
        // text, for example 42 becomes "42".
        if (score != 0)
        {
            text.text = string.Empty + score;
        }
        else
        {
            text.text = "--";
        }
    }

    /// <summary>
    /// 退出界面
    /// </summary>
    public override void EventCloseLayer(bool isDelete)
    {
        base.EventCloseLayer(isDelete);
        GetComponent<Animator>().enabled = true;

        // Shows the interstitial only while the count is still 0. Classic, Advanced and 1010
        // increment it after closing, so their first use still shows one. CatchCup increments
        // before closing and skips it, while RBG and Back never increment the count.
        if (_adsOrNot == 0)
        {
            XFramework.XMonoSingleton<PluginMgr>.Instance.ShowInterstitial("Mode");
        }
    }

    //动画播放完成
    public override void OnAnimEnterFinish()
    {
        base.OnAnimEnterFinish();
        GetComponent<Animator>().enabled = false;
        // Resets the choice so that a close without a button choice leads to the game layer.
        _nextLayerControl = 0;
    }

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        switch (_nextLayerControl)
        {
            case 0:
                XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.GameLayer);
                break;
            case 1:
                XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.HomeLayer);
                break;
            case 2:
                XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.GameRBGLayer);
                break;
            case 3:
                // The dictionary is cleared only after the loop, because changing it during a
                // foreach would throw.
                foreach (KeyValuePair<string, BaseUI> kvpUIData in UIManager.allUIDatas)
                {
                    Destroy(kvpUIData.Value.gameObject);
                }
                UIManager.allUIDatas.Clear();
                break;
            case 4:
                XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.CatchCupLayer);
                break;
        }

        // Shown after every close and hidden again on the next entry.
        XFramework.XMonoSingleton<PluginMgr>.Instance.ShowBanner();
    }

    //NUI事件
    /// <summary>
    /// 选择经典模式
    /// </summary>
    public void ChooseModeClassic()
    {
        XFramework.ResMgr.gamemode = GameMode.Classic;
        _nextLayerControl = 0;
        EventCloseLayer(false);

        XFramework.XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_CLASSIC", "MSStartLevel");

        _adsOrNot++;
    }

    /// <summary>
    /// 选择进阶模式
    /// </summary>
    public void ChooseModeAdvanced()
    {
        XFramework.ResMgr.gamemode = GameMode.Advanced;
        _nextLayerControl = 0;
        EventCloseLayer(false);

        XFramework.XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_ADVANCED", "MSStartLevel");

        _adsOrNot++;
    }

    public void ChooseGameRBG()
    {
        _nextLayerControl = 2;
        XFramework.ResMgr.gamemode = GameMode.RBGBall;

        XFramework.XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_OCCUPY", "MSStartLevel");

        EventCloseLayer(false);
    }

    public void ChooseGame1010()
    {
        // -1 matches no case in OnAnimCloseFinish, so choosing this mode opens no layer there and
        // only the banner is shown.
        _nextLayerControl = -1;
        XFramework.ResMgr.gamemode = GameMode.Game1010;

        XFramework.XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_LINEUP", "MSStartLevel");
        EventCloseLayer(false);

        _adsOrNot++;
    }

    /// <summary>
    /// 选择 接杯子模式
    /// </summary>
    public void ChooseGameCatchCup()
    {
        _nextLayerControl = 4;
        XFramework.ResMgr.gamemode = GameMode.CatchCup;

        XFramework.XMonoSingleton<PluginMgr>.Instance.UmengAnalyse("UMID_CATCHCUP", "MSStartLevel");

        _adsOrNot++;

        EventCloseLayer(false);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClickBack()
    {
        _nextLayerControl = 1;
        EventCloseLayer(false);
    }

    public override void OnPressBack()
    {
        OnClickBack();
    }
}
