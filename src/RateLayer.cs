/*
 * Star-rating popup. Tapping star N lights stars 1 through N, swaps the caption sprite, and passes
 * N as text to PluginMgr.InvokeMeta with the Share method, then closes half a second later. Every
 * way of closing returns to the over screen once the close animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using XFramework;

public class RateLayer : XLayer
{
    //UI
    public Image _btnStar1;
    public Image _btnStar2;
    public Image _btnStar3;
    public Image _btnStar4;
    public Image _btnStar5;
    public Image _imText;
    //精灵
    public Sprite _starOnSprite;
    public Sprite _textSprite;

    public override void OnAnimEnterFinish()
    {
        base.OnAnimEnterFinish();
    }

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        // Always goes back to the over screen, whichever star or close button was used.
        XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.OverLayer);
    }

    public override void OnPressBack()
    {
        // The back key behaves like the close button.
        OnCloseAction();
    }

    //NUI 事件
    public void OnCloseAction()
    {
        EventCloseLayer(false);
    }
    public void OnStar1Action()
    {
        _imText.overrideSprite = _textSprite;
        _btnStar1.overrideSprite = _starOnSprite;
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, "1");
        // Invoke looks the method up by name after 0.5 seconds, which leaves the lit stars visible
        // briefly; renaming OnCloseAction would break this call without a compile error.
        Invoke("OnCloseAction", 0.5f);
    }
    public void OnStar2Action()
    {
        _imText.overrideSprite = _textSprite;
        _btnStar1.overrideSprite = _starOnSprite;
        _btnStar2.overrideSprite = _starOnSprite;
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, "2");
        Invoke("OnCloseAction", 0.5f);
    }
    public void OnStar3Action()
    {
        _imText.overrideSprite = _textSprite;
        _btnStar1.overrideSprite = _starOnSprite;
        _btnStar2.overrideSprite = _starOnSprite;
        _btnStar3.overrideSprite = _starOnSprite;
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, "3");
        Invoke("OnCloseAction", 0.5f);
    }
    public void OnStar4Action()
    {
        _imText.overrideSprite = _textSprite;
        _btnStar1.overrideSprite = _starOnSprite;
        _btnStar2.overrideSprite = _starOnSprite;
        _btnStar3.overrideSprite = _starOnSprite;
        _btnStar4.overrideSprite = _starOnSprite;
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, "4");
        Invoke("OnCloseAction", 0.5f);
    }
    public void OnStar5Action()
    {
        _imText.overrideSprite = _textSprite;
        _btnStar1.overrideSprite = _starOnSprite;
        _btnStar2.overrideSprite = _starOnSprite;
        _btnStar3.overrideSprite = _starOnSprite;
        _btnStar4.overrideSprite = _starOnSprite;
        _btnStar5.overrideSprite = _starOnSprite;
        XMonoSingleton<PluginMgr>.Instance.InvokeMeta((int)U3M.MetaMethodType.Share, "5");
        Invoke("OnCloseAction", 0.5f);
    }
}
