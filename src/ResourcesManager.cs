/*
 * Loads prefabs and text assets from Resources by joining a folder and a name with a slash. When
 * nothing is found, it logs an error and returns null.
 */
using UnityEngine;

public class ResourcesManager
{
    /// <summary>
    /// 所有UI资源在这加载
    /// </summary>
    private string uiPrefabPath = "UI";
    /// <summary>
    /// Folder for configuration text assets, used by LoadConfigXML.
    /// </summary>
    private string XMLPath = "GameData";

    private static ResourcesManager _Instance = null;

    /// <summary>
    /// Created on first access and reused after that.
    /// </summary>
    public static ResourcesManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new ResourcesManager();
            }
            return _Instance;
        }
    }
    public GameObject GetUIPrefab(string name)
    {
        return LoadPrefab(name, uiPrefabPath);
    }

    /// <summary>
    /// 加载自定义路径的预制体
    /// </summary>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public GameObject LoadPrefab(string name, string path)
    {
        // Example: name "PauseUI" with path "UI" loads Resources/UI/PauseUI. A missing asset, or
        // one that is not a GameObject, yields null.
        string realPath = path + "/" + name;
        GameObject tempGameObject = Resources.Load(realPath, typeof(GameObject)) as GameObject;
        if (tempGameObject == null)
        {
            Debug.LogError("prefab is not exist:" + realPath);
        }
        return tempGameObject;
    }
    /// <summary>
    /// 加载配置好的XML文件配置
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public  TextAsset LoadConfigXML(string name)
    {
        return LoadXMLAsset(name, XMLPath);
    }
    /// <summary>
    /// 加载自定义路径的XML
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public TextAsset LoadXMLAsset(string name, string path)
    {
        // Uses the same path rule as LoadPrefab, but for a TextAsset. On failure it logs the full
        // path and returns null.
        TextAsset returnAsset = null;
        string realPath = path + "/" + name;
        returnAsset = Resources.Load(realPath, typeof(TextAsset)) as TextAsset;
        if (returnAsset == null)
        {
            Debug.LogError(realPath + " is null");
            return null;
        }
        return returnAsset;
    }


}
