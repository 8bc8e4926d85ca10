/*
 * Switches among scene GameObjects used as panels: it hides the current one, shows the target and
 * remembers the previous one so ActiveLast can go back. The default panel is shown at Start and is
 * used when there is no previous panel.
 */
using UnityEngine;

public class PanelRoot : MonoBehaviour
{
	public GameObject[] panels;
	[SerializeField]
	private GameObject defaultPanel;
	static GameObject lastPanel;
	static GameObject activedPanel;
	
	private static PanelRoot _it;
	private static PanelRoot it
	{
		get
		{
			if (!_it)
			{
				_it = FindObjectOfType(typeof(PanelRoot)) as PanelRoot;
				if (!_it)
				{
					Debug.LogError("panel Root not found");
				}
			}
			return _it;
		}
	}
	
	void Awake ()
	{
		_it = this;
	}
	
	void Start ()
	{
		if (defaultPanel)
		{
			Active(defaultPanel);
		}
	}
	
	public static void ActiveLast ()
	{
		GameObject target = lastPanel;
		if (!target)
		{
			target = _it.defaultPanel;
		}
		if (!target)
		{
			Debug.Log("can't found lastPanel");
			return;
		}
		Active(target);
	}
	
	public static void Active (GameObject target)
	{
		if (target == activedPanel)
		{
			return;
		}
		if (activedPanel)
		{
			activedPanel.SetActiveRecursively(false);
		}
		target.SetActiveRecursively(true);
		// Because the previous panel becomes lastPanel, calling ActiveLast twice toggles between
		// the same two panels.
		lastPanel = activedPanel;
		activedPanel = target;
	}
}
