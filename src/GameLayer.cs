using UnityEngine;
using XFramework;

/// <summary>
/// 游戏层 of the Classic and Advanced modes. When it closes it opens the over layer, or the mode layer
/// when _nextLayerControl is 1 (a jump to the menu).
/// </summary>
public class GameLayer : XGameLayer
{
    public static int _nextLayerControl = 0;

    public override void EventEnterLayer()
    {
        base.EventEnterLayer();
        _nextLayerControl = 0;
    }

    public override void OnAnimCloseFinish()
    {
        base.OnAnimCloseFinish();
        if (_nextLayerControl == 1)
        {
            XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.ModeLayer);
        }
        else
        {
            XMonoSingleton<LayerMgr>.Instance.PopLayer(LayerType.OverLayer);
        }
    }
}
