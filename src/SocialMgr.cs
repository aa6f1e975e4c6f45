/*
 * Empty singleton whose protected constructor keeps other classes from calling new.
 */
using UnityEngine;
using XFramework;

public class SocialMgr : XSingleton<SocialMgr>
{
	#region Private Member
	
	protected SocialMgr()
	{
	
	}
	
	#endregion
	

	
}
