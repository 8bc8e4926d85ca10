// Stand-in for NGUI's widgets: the widget, sprite, texture, slider, sprite animation and root.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget {
	public string spriteName;

	// Snaps the sprite to whole pixels.
	public void MakePixelPerfect (){
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.FloorToInt(p.x + 0.5f), Mathf.FloorToInt(p.y + 0.5f), p.z);
	}
}

public class UITexture : UIWidget {
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UISpriteAnimation : MonoBehaviour {
	public int framesPerSecond;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 640;
}

// A bar of the given length along local x (or y when vertical) from its origin; a press or drag
// sets the value from where the touch is along it.
public class UISlider : MonoBehaviour {
	public float sliderValue;
	public Transform foreground;
	public float length = 100;
	public bool vertical;

	void OnPress (bool isDown){
		if(isDown) Follow();
	}

	void OnDrag (Vector2 delta){
		Follow();
	}

	void Follow (){
		Vector3 p = transform.InverseTransformPoint(UICamera.lastHit.point);
		sliderValue = Mathf.Clamp((vertical ? p.y : p.x) / length, 0, 1);
	}
}
