using UnityEngine;

/// <summary>
/// 导航器
/// </summary>
public class NavMenu : MonoBehaviour {

	//遥控器的面板视图
	public GameObject[] SubPanels;
	//默认面板
	[SerializeField]
	private GameObject defaultPanel;
	//面板控制返回按钮
	public GameObject BackBt;
	//面板控制下一个按钮
	public GameObject NextBt;
	//当前面板状态
	private int current = -1;
	

	private void Awake (){
		//面板返回按钮加载
		UIEventListener.Get(BackBt).onClick = (go)=>{Move(-1);};
		//面板下一步按钮加载
		UIEventListener.Get(NextBt).onClick = (go)=>{Move(+1);};
	}

	/// <summary>
	/// On each enable every subpanel is hidden and then the default is shown.
	/// </summary>
	private void OnEnable (){
		//初始化遥控器面板视图
		foreach (GameObject sub in SubPanels) {
			//遥控器面板图不可见
			sub.SetActiveRecursively(false);
		}
		//默认面板加载
		if(defaultPanel)
			//遥控器控制面板
			SetState(defaultPanel);
	}
	/// <summary>
	/// 遥控器控制面板
	/// </summary>
	/// <param name="subPanel">面板视图</param>
	public void SetState (GameObject subPanel){
		//面板初始状态
		int index = -1;
		//如果实例化了面板
		if(subPanel){
			//查找指定面板视图
			index = System.Array.IndexOf(SubPanels,subPanel);
		}
		//切换面板状态
		SetState(index);
	}
	//遥控面板的切换
	public void SetState (int next){
		//判断面板合法性
		if(next < -1 || next > SubPanels.Length - 1){
			// Valid range is -1 to Length-1; Back from the first panel gives -1 and leaves the
			// menu.
			throw new System.InvalidOperationException();
		}
		//返回主页面板
		if(next == -1){
			//返回上一个新打开的面板
			PanelRoot.ActiveLast();
		}else {
			if(current != -1){
				//关闭当前页面
				SubPanels[current].SetActiveRecursively(false);
			}
			if(next != -1){
				//开启下一个面板
				SubPanels[next].SetActiveRecursively(true);
			}
			//如果下一个面板面板大于面板的下标最大值
			NextBt.SetActiveRecursively(next < SubPanels.Length - 1);
		}
		//面板状态
		current = next;
	}
	/// <summary>
	/// 遥控器面板
	/// </summary>
	/// <param name="step">触发的面板</param>
	private void Move (int step){
		//下一个面板标记
		int next = current + step;
		//切换下一个面板状态
		SetState(next);
	}
}
