/*
 * Keeps the state of one UI screen (its GameObject, transform, display type, mode and id) and
 * supplies virtual lifecycle methods for subclasses to override. AnchorUIGameObject binds a
 * GameObject, records whether it is UGUI or NGUI, and moves it under the root that matches type,
 * so type should be set before that call. Only Active checks gameObject for null. Hide, Destroy
 * and isActive expect it to be set already.
 */
using UnityEngine;
using XFramework;

public class BaseUI
{
    //UI类型
    public GUIType guiType;
    //UI显示类型
    public UIType type;
    //UI模式
    public UIMode mode;
    //UI响应方式
    public UICollider collider;
    //UI
    public GameObject gameObject;
    //UITransForm
    public Transform transform;
    public string name = string.Empty;
    //UI的唯一ID
    public int id = -1;
    private bool isAsyncUI = false;
    //是否已经加载
    public bool isAwaked = false;

    public string uiPath = string.Empty;

    public virtual void Awake()
    {
        // After the first call, later calls return early, and isAwaked stays true once set.
        if (isAwaked) { return; }

        isAwaked = true;
    }
    public virtual void Refresh(object data)
    {

    }
    public virtual void Active()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(true);
        }
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    public virtual void Destroy()
    {
        GameObject.Destroy(gameObject);
    }
    public bool isActive()
    {
        return gameObject.activeSelf;
    }
    public void AnchorUIGameObject(GameObject ui)
    {
        if (ui == null) { return; }
        this.gameObject = ui;
        this.transform = ui.transform;

        // These are defaults for values a branch does not overwrite. On the NGUI path size stays
        // zero and is never applied.
        Vector3 pos = Vector3.zero;
        Vector2 size = Vector2.zero;
        Vector3 scale = Vector3.one;

        //UGUI
        if (ui.GetComponent<RectTransform>() != null)
        {
            // A RectTransform marks the object as UGUI. Anything else is treated as NGUI, and only
            // its local position and scale are kept.
            guiType = GUIType.UGUI;
            pos = ui.GetComponent<RectTransform>().anchoredPosition;
            size = ui.GetComponent<RectTransform>().sizeDelta;
            scale = ui.GetComponent<RectTransform>().localScale;
        }
        else //NGUI
        {
            guiType = GUIType.NGUI;
            pos = ui.transform.localPosition;
            scale = ui.transform.localScale;
        }

        //MAIN:UI根节点
        //MAIN/Fixed/NormalUI/PopUpUI/TopUI
        if (type == UIType.Fixed)
        {
            // The parent is chosen by type. Any type other than Fixed, Normal or PopUp keeps the
            // current parent.
            ui.transform.SetParent(UIManager.GetFixedRoot);
        }
        else if (type == UIType.Normal)
        {
            ui.transform.SetParent(UIManager.GetNormalRoot);
        }
        else if (type == UIType.PopUp)
        {
            ui.transform.SetParent(UIManager.GetPopRoot);
        }
        // SetParent keeps the world pose by default, which alters local values under the new root.
        // The values captured before reparenting are written back, so the object keeps its own
        // local layout relative to that root.
        if (ui.GetComponent<RectTransform>() != null)
        {
            ui.GetComponent<RectTransform>().anchoredPosition = pos;
            ui.GetComponent<RectTransform>().sizeDelta = size;
            ui.GetComponent<RectTransform>().localScale = scale;
        }
        else
        {
            ui.transform.localPosition = pos;
            ui.transform.localScale = scale;
        }
    }

}
