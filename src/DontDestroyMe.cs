using UnityEngine;

public class DontDestroyMe : MonoBehaviour 
{

	// Use this for initialization
	void Awake () 
    {
        // This only takes effect when this GameObject is a scene root.
        DontDestroyOnLoad(this.gameObject);
	}
}
