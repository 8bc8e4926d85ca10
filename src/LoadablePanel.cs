/*
 * Holds a panel's asset bundle and names; destroying the panel unloads the bundle along with its
 * assets.
 */
using UnityEngine;

public class LoadablePanel : MonoBehaviour {
	[System.NonSerialized]
	public AssetBundle ab;
	[System.NonSerialized]
	public string keyname,realname;

	private void OnDestroy (){
		Debug.LogWarning("unload:" + realname);
		ab.Unload(true);
	}
}
