/*
 * Shows the attached widget only while CarApi reports a connection, checked at Awake and every
 * LateUpdate.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class BlueToothState : MonoBehaviour
{
	private UIWidget widget;
	void Awake(){
		widget = GetComponent<UIWidget>();
		if(widget){
			widget.enabled = CarApi.isConnected;
		}
	}
	
	void LateUpdate()
	{
		if(widget){
			widget.enabled = CarApi.isConnected;
		}
	}
}
