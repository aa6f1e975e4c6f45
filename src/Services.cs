/*
 * Global service host. At Start it persists across scene loads, sets the target frame rate to 60,
 * and adds DAMgr, PluginMgr and GameMgr to itself, while AddMgr targets ResMgr's Director.
 */
using UnityEngine;
using XFramework;

public class Services : XMonoSingleton<Services>
{
	#region Private Member

	private Services() { }
	
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;
		AddGlobalMgr<DAMgr>();
		AddGlobalMgr<PluginMgr>();
		AddGlobalMgr<GameMgr>();
	}
	#endregion
	
	public void AddMgr<T>() where T : Component
	{
		ResMgr.Instance.Director.AddComponent<T>();
	}	
	
	public void AddGlobalMgr<T>() where T : Component
	{
		gameObject.AddComponent<T>();
	}

}
