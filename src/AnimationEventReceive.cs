/*
 * Animation event target: OnAnimCloseFinish invokes the static onAnimCloseFinish callback when one
 * is set, and OnAnimEnterFinish does nothing.
 */
using UnityEngine;
using XFramework;
using DG.Tweening;

public class AnimationEventReceive : MonoBehaviour
{
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public static LineUpManager.FunWithNoPara onAnimCloseFinish;


    public void OnAnimEnterFinish()
    {
    }

    public void OnAnimCloseFinish()
    {
        if (null != onAnimCloseFinish)
        {
            onAnimCloseFinish();
        }
    }
}
