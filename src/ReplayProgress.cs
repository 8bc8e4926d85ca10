/*
 * Shows RecordPanel's progress on a slider, colored for playback, recording or erase hold in that
 * order of priority. It hides all child widgets when none of these is active.
 */
using UnityEngine;

public class ReplayProgress : MonoBehaviour {

	private UISlider slider;
	private UIWidget[] widgets;
	public Color playColor;
	public Color recordColor;
	public Color earseColor;
	
	void Awake ()
	{
		slider = GetComponent<UISlider>();
		// The array is collected once, so widgets added under this object later are not shown or
		// hidden.
		widgets = GetComponentsInChildren<UIWidget>();
	}
	
	public RecordPanel recordPanel;
	
	void LateUpdate ()
	{
		if (recordPanel.IsPlaying)
		{
			ActiveAll(true);
			slider.sliderValue = recordPanel.PlayTime;
			slider.foreground.GetComponent<UISprite>().color = playColor;
		} else if (recordPanel.IsRecording) {
			ActiveAll(true);
			slider.sliderValue = recordPanel.RecordTime;
			slider.foreground.GetComponent<UISprite>().color = recordColor;
		} else if (recordPanel.IsRecordEarse) {
			ActiveAll(true);
			slider.sliderValue = recordPanel.EarseTime;
			slider.foreground.GetComponent<UISprite>().color = earseColor;
		} else {
			ActiveAll(false);
		}
	}
	
	void ActiveAll(bool state)
	{
		foreach (UIWidget i in widgets) {
			i.enabled = state;
		}
	}
}
