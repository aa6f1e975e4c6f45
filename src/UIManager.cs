/*
 * Keeps one instance per screen, keyed by a name that must match both a BaseUI subclass and a
 * prefab under Resources/UI. Show creates the screen through reflection on first use. On every
 * call it anchors the screen, runs Awake once, activates and refreshes it, and finally pushes it
 * onto a page stack. Only Normal screens whose mode is neither NoNeedBack nor None join the stack;
 * the newest stacked page can hide older ones and is moved to draw last. Hide keeps the instance
 * for reuse, while Destroy and DestroyAll drop it from the registry and the stack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine.UI;

public static class UIManager
{
    //key为ui界面名字
    private static Dictionary<string, BaseUI> m_allUIDatas = new Dictionary<string, BaseUI>();
    //所有UI界面    
    public static Dictionary<string, BaseUI> allUIDatas{
        get{
            return m_allUIDatas;
        }
    }

    // 当前打开的ui界面栈集合
    private static List<BaseUI> m_currentPageNodes = new List<BaseUI>();
    public static List<BaseUI> currentPageNodes{
        get{
            return m_currentPageNodes;
        }
    }

    // 同步加载
    public static Func<string, UnityEngine.Object> delegateSyncLoadUI = null;

    // 异步加载
    public static Action<string, Action<UnityEngine.Object>> delegateAsyncLoadUI = null;
    // 固定层
    private static Transform m_FixedRoot = GameObject.Find("FixedRoot").transform;
    /// <summary>
    /// The layer roots are looked up by object name when the class is first used, and again
    /// whenever the cached transform has been destroyed.
    /// </summary>
    public static Transform GetFixedRoot
    {
        get
        {
            if (m_FixedRoot == null)
            {
                m_FixedRoot = GameObject.Find("FixedRoot").transform;
            }
            return m_FixedRoot;
        }
    }

    // 普通UI层
    private static Transform m_NormalRoot = GameObject.Find("NormalRoot").transform;
    public static Transform GetNormalRoot
    {
        get
        {
            if (m_NormalRoot == null)
            {
                m_NormalRoot = GameObject.Find("NormalRoot").transform;
            }
            return m_NormalRoot;
        }
    }
    // 弹出UI层
    private static Transform m_PopupRoot = GameObject.Find("PopupRoot").transform;
    public static Transform GetPopRoot
    {
        get
        {
            if (m_PopupRoot == null)
            {
                m_PopupRoot = GameObject.Find("PopupRoot").transform;
            }
            return m_PopupRoot;
        }
    }

    //显示界面
    public static void Show(string name, object data = null)
    {
        //1.检测集合中是否有改UI数据，如果没有创建UI数据
        BaseUI ui = null;
        // A new screen is registered only after both the reflection call and the prefab load
        // succeed; a failure logs an error and returns without showing anything. CreateInstance
        // takes a full type name from the executing assembly.
        if (!m_allUIDatas.TryGetValue(name, out ui))
        {
            //动态创建实例
            ui = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(name) as BaseUI;
            if (ui == null)
            {
                Debug.LogError("UIData Reflection failed");
                return;
            }
            //2.有ui预制体 动态加载预制体
            ui.gameObject = InstantiatePrefab(name);
            if (ui.gameObject == null)
            {
                Debug.LogError("UIPrefab Instantiate failed");
                return;
            }
            //3.把动态克隆的预制体存入到集合中
            m_allUIDatas.Add(name, ui);          
            ui.name = name;
        }
        else{
            //如果有该界面数据
            ui = m_allUIDatas[name];
        }
        //4.初始化预制体
        ui.AnchorUIGameObject(ui.gameObject);
        //5.是否执行awake
        if (!ui.isAwaked)
        {
            // isAwaked limits Awake to once per instance, while Active and Refresh run on every
            // Show, with data passed through to Refresh.
            ui.Awake();
        }
        //6.执行active
        ui.Active();
        //7.执行action
        ui.Refresh(data);
        //8.根据ui模式，是否需要压栈
        PopNode(ui);
    }
    /// <summary>
    /// 根据预制体创建一个UI，但是不激活
    /// </summary>
    /// <param name="name"></param>
    /// <param name="data"></param>
    /// <returns></returns>
    public static BaseUI CreateItem(string name, object data = null){
        // Does the same setup as Show, but each call makes a new instance that is neither
        // registered nor stacked, so Hide and Destroy cannot reach it by name.
        BaseUI ui = null;
        //1.检测集合中是否有改UI数据，如果没有创建UI数据
        //动态创建实例
        ui = System.Reflection.Assembly.GetExecutingAssembly().CreateInstance(name) as BaseUI;
        if (ui == null)
        {
            Debug.LogError("UIData Reflection faild");
            return null;
        }
        //2.有ui预制体 动态加载预制体
        ui.gameObject = InstantiatePrefab(name);
        if (ui.gameObject == null)
        {
            Debug.LogError("UIPrefab Instantiate faild");
            return null;
        }

        //4.初始化预制体
        ui.AnchorUIGameObject(ui.gameObject);
        //5.是否执行awake
        if (!ui.isAwaked)
        {
            ui.Awake();
        }
        //6.执行active
        ui.Active();
        //7.执行action
        ui.Refresh(data);
        return ui;
    }

    //动态创建预制体实例
    public static GameObject InstantiatePrefab(string prefabName)
    {
        // Clones the Resources/UI prefab and names the clone after it, replacing the "(Clone)"
        // suffix Unity adds.
        GameObject prefab = ResourcesManager.Instance.GetUIPrefab(prefabName);
        if (prefab == null)
        {
            Debug.LogError("prefab is null ," + prefabName);
            return null;
        }
        GameObject go = GameObject.Instantiate(prefab);
        go.name = prefabName;
        return go;
    }

    //隐藏UI
    public static void Hide(string name)
    {
        // Hiding keeps the instance registered and on the stack, so the next Show reuses it.
        BaseUI ui = null;
        if (!m_allUIDatas.TryGetValue(name, out ui))
        {
            Debug.LogError("Hide failed ，ui is null");
            return;
        }
        ui.Hide();
    }

    //销毁UI
    public static void Destroy(string name)
    {
        // Removes the screen from the registry and drops stack entries with the same name.
        BaseUI ui = null;
        if (!m_allUIDatas.TryGetValue(name, out ui))
        {
            Debug.LogError("Hide failed ，ui is null");
            return;
        }
        ui.Destroy();
        m_allUIDatas.Remove(name);
        for (int i = 0; i < m_currentPageNodes.Count; i++)
        {
            if (m_currentPageNodes[i].name == name)
            {
                m_currentPageNodes.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 销毁所有UI界面
    /// </summary>
    public static void DestroyAll()
    {
        // Destroys every registered screen, then empties both collections; screens made by
        // CreateItem are not included.
        foreach (var item in m_allUIDatas.Values)
        {
            item.Destroy();
        }
        m_currentPageNodes.Clear();
        m_allUIDatas.Clear();
    }
    //压栈
    private static void PopNode(BaseUI uiData)
    {
        // Showing a page already on the stack moves it to the end instead of adding a second
        // entry, so the stack holds each page once.
        if (m_currentPageNodes == null)
        {
            m_currentPageNodes = new List<BaseUI>();
        }
        if (uiData == null)
        {
            Debug.LogError("[UI] page popup is null.");
            return;
        }
        if (!CheckIfNeedBack(uiData))
        {
            return;
        }
        bool isExist = false;
        for (int i = 0; i < m_currentPageNodes.Count; i++)
        {
            if (m_currentPageNodes[i].Equals(uiData))
            {
                m_currentPageNodes.RemoveAt(i);
                m_currentPageNodes.Add(uiData);
                isExist = true;
                break;
            }
        }
        if (!isExist)
        {
            m_currentPageNodes.Add(uiData);
        }
        // The newest page decides: if its mode is HideOther, every older active page is hidden.
        HideOldNodes();
        MoveToTop();
    }
    /// <summary>
    /// 栈列表中最后一个节点移动到最上
    /// </summary>
    static void MoveToTop()
    {
        // Only Normal pages are reordered; each is moved to the last sibling so it draws above its
        // siblings.
        if (m_currentPageNodes.Count < 0)
        {
            return;
        }
        BaseUI uiData = m_currentPageNodes[m_currentPageNodes.Count - 1];
        switch (uiData.type)
        {
            case UIType.Fixed:
                break;
            case UIType.PopUp:
                break;
            case UIType.Normal:
                uiData.transform.SetAsLastSibling();
                break;
            case UIType.None:
                break;
        }
    }
    /// <summary>
    /// 隐藏旧节点
    /// </summary>
    private static void HideOldNodes()
    {
        if (m_currentPageNodes.Count < 0)
        {
            return;
        }
        BaseUI uiData = m_currentPageNodes[m_currentPageNodes.Count - 1];
        if (uiData.mode == UIMode.HideOther)
        {
            for (int i = m_currentPageNodes.Count - 2; i >= 0; i--)
            {
                if (m_currentPageNodes[i].isActive())
                {
                    m_currentPageNodes[i].Hide();
                }
            }
        }
    }
    /// <summary>
    /// 检测ui是否可以压栈
    /// </summary>
    /// <param name="uiData"></param>
    /// <returns></returns>
    private static bool CheckIfNeedBack(BaseUI uiData)
    {
        //fixed类型
        //popup类型
        //none模式
        //NoNeedBack模式
        //如果以上4种条件满足，则返回false;— 通常不处理
        if (uiData.type == UIType.Fixed || uiData.type == UIType.PopUp || uiData.type == UIType.None)
        {
            return false;
        }
        //特殊模式也排除
        if (uiData.mode == UIMode.NoNeedBack || uiData.mode == UIMode.None)
        {
            return false;
        }
        return true;
    }
}
