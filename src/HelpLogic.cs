/*
 * Each click on the panel shows only the next page; a click on the last page, or on a panel with
 * no pages, destroys it, and OnDestroy unloads its bundle.
 */
using UnityEngine;

public class HelpLogic:MonoBehaviour{
	public GameObject[] Pages;
	private int _cpage;
	public AssetBundle ab;

	private void Awake (){
		UIEventListener.Get(gameObject).onClick = OnRootClick;
	}

	private void OnDestroy (){
		ab.Unload(true);
	}

	private void OnRootClick (GameObject go){
		if(Pages.Length > 0){
			if(_cpage < Pages.Length - 1){
				_cpage ++;
				for (int i = 0; i < Pages.Length; i++) {
					Pages[i].SetActiveRecursively(i == _cpage);
				}
			}else{
				Destroy(gameObject);
			}
		}else 
			Destroy(gameObject);
	}
}
