using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 小车控制块
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MotorControl : MonoBehaviour {

	//小车起动声音
	public AudioSource snd_Start;
	//小车关闭声音
	public AudioSource snd_Off;
	//小车加减速
	public AudioSource snd_rev01;
	//小车加减速
	public AudioSource snd_rev02;
	//小车减速为0声音
	public AudioSource snd_revOff;
	//按喇叭声音
	public AudioClip snd_Horn;
	//音频播放器
	private AudioSource audioSource;

	//创建是否在播放启动声音
	private bool isSndStart;

	/// <summary>
	/// All state is static, so only one MotorControl is expected in the scene, and state outlives
	/// the instance.
	/// </summary>
	private static bool _isPairing;
	private static bool _isStarted;
	private static MotorControl _it;
	private static float _wheel;
	private static bool isCarCMDDirty;
	private static float _speed;
	private static bool _beep;
	public float lowSpeedSndPitch;
	public float highSpeedSndPitch;
	public float resetWheel = 1f;
	public float resetSpeed = 1f;

	//检查配对延时
	public float pairingCheckDelay = 2f;
	//上次命令的发送时间
	private float _cmdLastTime = -1f;
	private float _pairingCheckTime;

	public static float speedBias = 0.1f;
	private static CarDir _carDir = CarDir.Stop;
	private static CarSpeed _carSpeed = CarSpeed.Medium;

	/// <summary>
	/// 是否实例化了组件
	/// </summary>
	public static bool isLive{
		// This finds the instance on demand, so it also reports false until a MotorControl exists.
		get{ return it;	}
	}
	/// <summary>
	/// 开始引擎，并开始引擎启动的动画声音
	/// </summary>
	public static void StartEngine(){
		// Starting twice only logs an error; the state is still reset and the start sound plays
		// again.
		if (_isStarted) {
			Debug.LogError("already started");
		}
		//标志为已开过
		_isStarted = true;
		//初始化数值
		_speed = 0f;
		_wheel = 0f;
		//不动汽车
		_carDir = CarDir.Stop;
		//如果已连接
		if(CarApi.isConnected){
			//重置指令
			CarApi.Reset();
		}
		//如果已实例化
		if(it){
			//执行引擎启动协程
			it.StartCoroutine(DoStartEngine());
		}
	}

	/// <summary>
	/// 引擎开启动画声音协程
	/// </summary>
	private static IEnumerator DoStartEngine (){
		//标记为正在播放开始引擎时的声音
		it.isSndStart = true;
		//如果实例化了关闭引擎声音播放器
		if(it.snd_Off){
			//关闭引擎的声音播放器的声音
			it.snd_Off.Stop();
		}
		//重置引擎开始的声音音量0-1
		it.snd_Start.volume = 1f;
		//如果设置了声音
		if(isSoundEnable){
			//开启引擎开始的声音
			it.snd_Start.Play();
		}
		//等待引擎开始的声音播放结束
		yield return new WaitForSeconds(it.snd_Start.clip.length - 3f);
		//如果点击了遥控器的退出按键
		if(!it.isSndStart){
			yield break;
		}
		//如果设置了声音
		if(isSoundEnable){
			//开启引擎播放的声音
			it.audioSource.Play();
		}
		float ts = 0f;
		// A 3-second crossfade from the start clip to the engine loop; for example at ts = 1.5
		// both volumes are 0.5.
		do{
			//声音播放时间的累加
			ts += Time.deltaTime;
			float v = ts / 3f;
			//引擎声音的音量
			it.audioSource.volume = v;
			//引擎开启动画的声音的音量
			it.snd_Start.volume = 1f - v;
			// If the start source is destroyed, the fade stops where it is.
			if(it.snd_Start){
				yield return 1;
			}else{
				yield break;
			}
			//播放时间小于3秒
		}while(ts < 3f);
		//如果是播放引擎开启动画的声音
		if(it.isSndStart){
			//重置参数
			it.audioSource.volume = 1f;
		}
	}
	/// <summary>
	/// 引擎结束
	/// </summary>
	public static void EndEngine (){
		//在引擎开启动画的声音播放中 终止开始运行引擎
		if (!_isStarted) {
			Debug.LogError("not started");
		}
		//标记为引擎结束
		_isStarted = false;
		//重置所有数值
		_speed = 0f;
		_wheel = 0f;
		//车身方向设置为停止状态
		_carDir = CarDir.Stop;
		//如果按键已连接
		if(CarApi.isConnected){
			//按键重置数据
			CarApi.Reset();
		}
		//如果实例化了
		if(it){
			//开启小车熄火动画
			it.StartCoroutine(DoEndEngine());
		}
	}
	/// <summary>
	///小车熄火动画
	/// </summary>
	private static IEnumerator DoEndEngine(){
		//标记为熄火动画声音停播
		it.isSndStart = false;
		//如果实例化了 启动动画的声音播放器
		if(it.snd_Start){
			//停止 启动声音播放器的播放
			it.snd_Start.Stop();
		}
		//如果实例化了关闭声音的播放器
		if(it.snd_Off){
			//设置关闭声音播放器的音量
			it.snd_Off.volume = 1f;
		}
		//如果设置了声音
		if(isSoundEnable && it.snd_Off){
			//开启关闭声音
			it.snd_Off.Play();
		}
		//关闭时延时
		yield return new WaitForSeconds(0.2f);
		//如果处在关闭引擎中
		if(!it.isSndStart){
			//关闭引擎键停止播放
			it.audioSource.Stop();
			//关闭引擎声音音量设置为空
			it.audioSource.volume = 0f;
		}
	}

	/// <summary>
	/// 小车控制组件是否实例化
	/// </summary>
	private static MotorControl it{
		get{
			if(!_it){
				//查找场景中是否实例化了小车中的MotorControl组件
				_it = FindObjectOfType(typeof(MotorControl)) as MotorControl;
 			}
			return _it;
		}
	}

	/// <summary>
	/// 小车车头朝向 -1为最左边 0为正前方 1为最有边
	/// </summary>
	public static float wheel{
		get{return _wheel;}
		set{
			//车头朝向大小
			_wheel = value;
			//车头朝向近似于0
			if(Math.Abs(value) < 0.1f){
				//车头默认正向
				InternalSetCarDir(CarDir.Stop);
			}
			//车头朝向小于0
			else if(value < 0f){
				//设置车头方向为左
				InternalSetCarDir(CarDir.Right);
			}else {
				//设置车头方向为右
				InternalSetCarDir(CarDir.Left);
			}
		}
	}
	
	public static void ResetBias (){
		speedBias = 0.1f;
	}

	/// <summary>
	/// 小车车身方向
	/// </summary>
	public static CarDir carDir{
		get{return _carDir;}
		set{
			//小车车身处在停止状态
			if (value == CarDir.Stop) {
				//车头方向初始设置为0
				_wheel = 0f;
			}
			//小车车身处在右侧
			else if (value == CarDir.Left) {
				//车头方向初始设置为1
				_wheel = 1f;
			}
			//小车车身处在又左侧
			else if (value == CarDir.Right) {
				//车头方向初始设置为-1
				_wheel = -1f;
			}
			//设置小车的车身的朝向
			InternalSetCarDir(value);
		}
	}

	private static void InternalSetCarDir(CarDir dir){
		//小车的车身和预操作的车身方向不一致时
		if(_carDir != dir){
			//控制车身指向预操作的车身方向
			_carDir = dir;
			//标记小车的车身方向和设置的车身方向一致
			isCarCMDDirty = true;
		}
	}

	/// <summary>
	/// 小车引擎转速
	/// </summary>
	public static float speed{
		get{return _speed;}
		set{
			//如果小车引擎的转速和预操作的转速不一致
			if(_speed != value){
				//如果小车发动且设置了声音
				if(_speed == 0f && isSoundEnable){
					//播放小车转数加速的声音
					_it.snd_rev01.Play();
				}
				//如果小车引擎转速为0且设置了声音
				if(value == 0f && isSoundEnable){
					//播放小车转数为0时的声音
					_it.snd_revOff.Play();
				}
				//控制车的转速为设置的屏幕上的转速
				_speed = Mathf.Clamp(value,-1f,1f);
				//标记车身方向和操作是一致的
				isCarCMDDirty = true;
			}
		}
	}
	/// <summary>
	/// 小车是否鸣喇叭
	/// </summary>
	public static bool isBeeping{
		get{return _beep;}
	}

	public static void Beep(){
		//鸣笛为true
		_beep = true;
	}

	/// <summary>
	/// 设置了声音且遥控器没有配置IOS系统则小车发出声音
	/// </summary>
	public static bool isSoundEnable{
		get{
			// On iPhone, sound is muted while paired, which mirrors the audio muting in
			// onParingChanged.
			return Setting.isSoundOn && (Application.platform != RuntimePlatform.IPhonePlayer || !_isPairing);
		}
	}

	//配对发生状态改变
	private void onParingChanged (){
		//调试输出 配对状态
		Debug.Log("pair changed:" + _isPairing);
		//如果如果是平板版本播放声音
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			//获取场景中所有Audio Source组件
			var auids = FindSceneObjectsOfType(typeof(AudioSource));
			foreach (AudioSource src in auids) {
				//小车配对上时不发出声音
				src.mute = _isPairing;
				src.enabled = !_isPairing;
			}
			//默认暂停监听声音
			AudioListener.pause = _isPairing;
		}
		//如果小车已配对
		if(_isPairing){
			CarApi.Start();
		}//小车未配对
		else{
			CarApi.Stop();
		}
		// The CarApi start or stop runs before this notice of the change.
		CarApi.OnPairingChanged(_isPairing);
	}

	private void LateUpdate (){
		//按键的转速值
		audioSource.pitch = lowSpeedSndPitch + (highSpeedSndPitch - lowSpeedSndPitch) * Math.Abs(speed);
		//检测小车是否与遥控器链接上
		bool isp = _isPairing;
		//赋值更新值
		_isPairing = CarApi.isPaired;
		if(isp != _isPairing){
			//小车配对上之后的方法调用
			onParingChanged();
		}
	}

	private void Awake (){
		//Bluetooth 初始化
		CarApi.Init();
		audioSource = GetComponent<AudioSource>();
	}

	private void Start (){
		//检测配对
		CheckPairing();
	}

	private void OnApplicationPause (bool pause){
		if(pause){
			// Commands reset on pause; pairing is checked again on resume, as it may have changed.
			CarApi.Reset();
		}else
			CheckPairing();
	}

	/// <summary>
	/// 检测配对
	/// </summary>
	public void CheckPairing (){
		//当warningpanel关闭时，检测是否已配对
		if(!PanelManage.IsAlive("warning"))
			StartCoroutine(DoCheckPairing());
	}

	private IEnumerator DoCheckPairing (){
		//当全局变量为false且所有面板激活状态结束
		while(PanelManage.isActiving)
			//防止一直循环循环 加多帧防止soinlock 
			yield return 1;
		//如果没有配对上
		if(!CarApi.isPaired){
			//显示warningpanel面板
			PanelManage.ShowPanel("warning");
		}
	}

	private void OnDestroy (){
		//引擎开启中
		if(_isStarted){
			//关闭引擎
			EndEngine();
		}
		//蓝牙释放
		CarApi.Stop();
		//销毁
		CarApi.Destroy();
	}
	/// <summary>
	/// Commands are sent at most once per fixed step and only while paired; changes while unpaired
	/// stay queued.
	/// </summary>
	private void FixedUpdate (){
		//命令操作发生改变且配对上时
		if(isCarCMDDirty && _isPairing){
			//执行小车的转向以及速度
			CarApi.Run(speed,carDir);
			//标记小车的转速车头是否发生该改变
			isCarCMDDirty = false;
		}
		//按了喇叭键 使小车发出声音
		if(_beep){
			if(isSoundEnable)
				//播放设置的小车喇叭的声音
				NGUITools.PlaySound(it.snd_Horn);
			// The beep is cleared even when muted, so it never queues up.
			_beep = false;
		}
	}

	/// <summary>
	/// 切换配对
	/// </summary>
	[ContextMenu("TogglePair")]
	private void TestTogglePair (){
		CarApi.isPaired = !CarApi.isPaired;
	}
	/// <summary>
	/// 切换连接
	/// </summary>
	[ContextMenu("ToggleConnect")]
	private void TestToggleConnect (){
		CarApi.isConnected = !CarApi.isConnected;
	}
}
