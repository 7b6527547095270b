using UnityEngine;

public class ResourceManagementScript : SingletonScript<ResourceManagementScript> {
	#region	||======================= UNITY FUNCTIONS =======================||
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		if( this != SingletonScript<ResourceManagementScript>.Instance )
		{
			Destroy( this.gameObject );
			return;
		}

		DontDestroyOnLoad( this.gameObject );
	}
	#endregion

}
