using UnityEngine;

/// <summary>
/// 首页: its play button closes it, and the mode layer opens when the close animation ends.
/// </summary>
public class HomeLayer : XFramework.XLayer
{
    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        XFramework.XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.ModeLayer);
    }

    //NUI事件
    public void OnPlayAction()
    {
        EventCloseLayer(false);
    }
}
