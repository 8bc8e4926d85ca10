/*
 * Records and replays up to three drives of wheel, throttle and horn samples, one sample per
 * FixedUpdate. The button has four slots chosen by dragging sideways: slot 0 is a mark, and slots
 * 1 to 3 map to records 0 to 2. A tap on an empty slot starts recording, and a tap during
 * recording or playback stops it. A tap on a filled slot plays it, while holding past two seconds
 * and releasing erases it. Records are saved to PlayerPrefs as comma-separated strings and
 * restored in Awake.
 */
using UnityEngine;

public class RecordPanel : MonoBehaviour {

	public float enterRecordDelay = 3;
	public float slideLimit = 1;
	/// <summary>
	/// _recordIndex and _autoIndex hold the record being filled or played, or -1 when there is
	/// none. FixedUpdate checks recording first.
	/// </summary>
	private int _recordIndex = -1;
	private int _autoIndex = -1;
	private int _maxRecordSize = -1;
	public UISprite icon;
	public Transform slotOn;
	public Transform[] postions;
	public string markSpriteName;
	public string recordSpriteName;
	public string playSpriteName;
	public string pauseSpriteName;
	/// <summary>
	/// The selected slot, 0 to 3. The record index is index - 1.
	/// </summary>
	private int index;
	private enum RecordMode
	{
		Init = 0,
		Record,
		Play
	}
	private RecordMode mode;
	private float xmove;
	private float lasthitTime;
	public ThrottleControl throttleCtr;
	public WheelControl wheelCtr;
	private float [][] wheelRecords;
	private float [][] speedRecords;
	private bool [][] hornRecords;
	private int [] recordSize;
	private int [] playIndexs;
	
	/// <summary>
	/// Buffers are sized from MaxRecordSize, so Time.fixedDeltaTime must already be set when Awake
	/// runs. A restore error is logged and stops the remaining slots from being restored.
	/// </summary>
	void Awake()
	{
		wheelRecords = new float[3][];
		speedRecords = new float[3][];
		hornRecords = new bool[3][];
		recordSize = new int[3];
		playIndexs = new int[3];
		for (int i=0; i<3; i++)
		{
			wheelRecords[i] = new float[MaxRecordSize];
			speedRecords[i] = new float[MaxRecordSize];
			hornRecords[i] = new bool[MaxRecordSize];
			recordSize[i] = 0;
			playIndexs[i] = -1;
		}
		try
		{
			RestoreRecord();
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex, this);
		}
	}
	
	/// <summary>
	/// The icon shows the mark on slot 0, pause while recording or playing on a filled slot, play
	/// on an idle filled slot and record on an empty one. MakePixelPerfect runs only when the
	/// sprite changes.
	/// </summary>
	void Update ()
	{
		string oldspr = icon.spriteName;
		if (index == 0) 
		{
			icon.spriteName = markSpriteName;
		} else if (HasRecord(index-1)) {
			if (IsPlaying || IsRecording)
			{
				icon.spriteName = pauseSpriteName;
			} else {
				icon.spriteName = playSpriteName;
			}
		} else {
			icon.spriteName = recordSpriteName;
		}
		
		if (oldspr != icon.spriteName) {
			icon.MakePixelPerfect();
		}
	}
	
	private bool _isRecordEarse;
	private float _EarseTime;
	/// <summary>
	/// Counts the erase hold down from 2 seconds. It stops once the value is no longer positive,
	/// leaving it at or just below zero.
	/// </summary>
	void LateUpdate()
	{
		if (_isRecordEarse)
		{
			if (_EarseTime > 0)
			{
				_EarseTime -= Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Recording appends one sample per physics step and ends by itself when the buffer is full.
	/// Playback applies the next sample, beeps if the horn was on at that step, and ends after the
	/// last sample.
	/// </summary>
	void FixedUpdate ()
	{
		if (_recordIndex != -1)
		{
			int curIndex = recordSize[_recordIndex];
			if (curIndex < MaxRecordSize)
			{
				wheelRecords[_recordIndex][curIndex] = wheelCtr.targetWheel;
				speedRecords[_recordIndex][curIndex] = throttleCtr.throttleValue;
				hornRecords[_recordIndex][curIndex] = MotorControl.isBeeping;
				recordSize[_recordIndex]=curIndex + 1;
			} else {
				EndRecord();
			}
		} else if (_autoIndex != -1) {
			int nextplayIndex = playIndexs[_autoIndex]+1;
			if (nextplayIndex < recordSize[_autoIndex])
			{
				wheelCtr.targetWheel = wheelRecords[_autoIndex][nextplayIndex];
				throttleCtr.throttleValue = speedRecords[_autoIndex][nextplayIndex];
				if (hornRecords[_autoIndex][nextplayIndex])
				{
					MotorControl.Beep();
				}
				playIndexs[_autoIndex] = nextplayIndex;
			} else {
				EndPlay();
			}
		}
	}
	
	void OnPress (bool isDown)
	{
		// Pressing an idle filled slot starts the erase hold, and the release decides whether it
		// erases or plays.
		if (isDown)
		{
			xmove = 0;
			if (!IsPlaying && !IsRecording && HasRecord(index-1))
			{
				RecordEarse();
			}
		} else {
			bool earsed = false;
			if (IsRecordEarse)
			{
				earsed = CheckEarse();
			}
		    // A drag wider than slideLimit moves the selection one slot instead of acting on it,
		    // and is ignored while recording or playing. For example, with slideLimit 1, a
		    // rightward drag of 3 from slot 2 selects slot 3.
		    if (Mathf.Abs(xmove) > slideLimit) {
				
				if (IsRecording || IsPlaying)
				{
					return;
				}
				int ni;
				if (xmove > 0) {
					ni = index + 1;
				} else {
					ni = index - 1;
				}
				if (ni >= 0 && ni < 4)
				{
					slotOn.position = postions[ni].position;
					index = ni;
				}
			} else {
				if (index != 0)
				{
					if (HasRecord(index-1))
					{
						if (IsRecording)
						{
							EndRecord();
						} else if (IsPlaying) {
							EndPlay();
						} else if (earsed){
							ClearRecord(index-1);
						} else  {
							Play(index - 1);
						}
					} else if (!IsRecording) {
						BeginRecord(index-1);
					}
				}
			}
		}
	}
	
	void OnDrag (Vector2 mov)
	{
		xmove += mov.x;
	}
	
	int MaxRecordSize
	{
		get
		{
			if (_maxRecordSize == -1)
			{
				// Twenty seconds of physics steps: a fixed step of 0.02 gives 1000 samples.
				_maxRecordSize = Mathf.FloorToInt(20/Time.fixedDeltaTime);
			}
			return _maxRecordSize;
		}
	}
	
	public void BeginRecord (int index)
	{
		if (index < 0 && index >= wheelRecords.Length)
		{
			throw new System.OverflowException();
		}
		_recordIndex = index;
		Debug.Log("record:"+index);
	}
	
	/// <summary>
	/// Stopping resets the controls to neutral (throttle 0.5, wheel 0) and saves the record.
	/// </summary>
	public void EndRecord ()
	{
		if (_recordIndex != -1)
		{
			int rindex = _recordIndex;
			_recordIndex = -1;
			throttleCtr.throttleValue = 0.5f;
			wheelCtr.targetWheel = 0;
			Debug.Log("end record:"+rindex);
			PersistRecord(rindex);
		} else {
			Debug.LogWarning("no record perform");
		}
	}
	
	void PersistRecord (int index)
	{
		// An empty record deletes its four keys instead, which is how ClearRecord removes a saved
		// record.
		int size = recordSize[index];
		if (size != 0)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			float[] rw = wheelRecords[index];
			for (int i = 0; i < size; i++)
			{
				sb.Append(rw[i].ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
			}
			// Dropping the trailing comma makes Split in RestoreRecord yield exactly size entries.
			sb.Remove(sb.Length-1, 1);
			PlayerPrefs.SetString("RecordWheel_"+index, sb.ToString());
			
			System.Text.StringBuilder sbs = new System.Text.StringBuilder();
			float[] rs = speedRecords[index];
			for (int i = 0; i < size; i++)
			{
				sbs.Append(rs[i].ToString(System.Globalization.CultureInfo.InvariantCulture)).Append(',');
			}
			sbs.Remove(sbs.Length-1, 1);
			PlayerPrefs.SetString("RecordSpeed_"+index, sbs.ToString());
			
			System.Text.StringBuilder sbh = new System.Text.StringBuilder();
			bool[] horn = hornRecords[index];
			for (int i =0; i < size; i++)
			{
				sbh.Append(horn[i]).Append(',');
			}
			sbh.Remove(sbh.Length-1, 1);
			PlayerPrefs.SetString("RecordHorn_"+index, sbh.ToString());
			
			PlayerPrefs.SetInt("RecordLength_"+index, size);
		} else {
			PlayerPrefs.DeleteKey("RecordLength_"+index);
			PlayerPrefs.DeleteKey("RecordSpeed_"+index);
			PlayerPrefs.DeleteKey("RecordHorn_"+index);
			PlayerPrefs.DeleteKey("RecordWheel_"+index);
		}
	}
	
	void RestoreRecord ()
	{
		for (int i = 0; i < 3; i++)
		{
			if (PlayerPrefs.HasKey("RecordLength_"+i)) 
			{
				int leng = PlayerPrefs.GetInt("RecordLength_"+i);
				// A length of zero or one larger than the buffer is skipped with a warning.
				// Mismatched field counts throw, and Awake logs the exception.
				if (leng != 0 && leng <= MaxRecordSize)
				{
					string wheels = PlayerPrefs.GetString("RecordWheel_"+i);
					string speeds = PlayerPrefs.GetString("RecordSpeed_"+i);
					string horns = PlayerPrefs.GetString("RecordHorn_"+i);
					
					string[] wheelss = wheels.Split(',');
					string[] speedss = speeds.Split(',');
					string[] hornss = horns.Split(',');
					if (wheelss.Length != leng || speedss.Length != leng || hornss.Length != leng)
					{
						throw new System.InvalidCastException("record error");
					}
					recordSize[i] = leng;
					for (int j = 0; j < leng; j++)
					{
						wheelRecords[i][j] = float.Parse(wheelss[j], System.Globalization.CultureInfo.InvariantCulture);
						speedRecords[i][j] = float.Parse(speedss[j], System.Globalization.CultureInfo.InvariantCulture);
						hornRecords[i][j] = bool.Parse(hornss[j]);
					}
				} else {
					Debug.LogWarning("record size error", this);
				}
			}
		}
	}
	
	public void Play (int index)
	{
		if (index < 0 && index >= wheelRecords.Length)
		{
			throw new System.OverflowException();
		}
		Debug.Log("play:"+index);
		_autoIndex = index;
	}
	
	public void EndPlay ()
	{
		if (_autoIndex != -1)
		{
			int pindex = _autoIndex;
			_autoIndex = -1;
			throttleCtr.throttleValue = 0.5f;
			wheelCtr.targetWheel = 0;
			playIndexs[pindex] = -1;
			Debug.Log("end play:"+pindex);
		}
		else
		{
			Debug.LogWarning("no play perform");
		}
	}
	
	public bool IsRecording
	{
		get
		{
			return _recordIndex != -1;
		}
	}
	
	public float RecordTime
	{
		get 
		{
			if (_recordIndex != -1)
			{
				// The fraction of the buffer filled, so 500 of 1000 samples gives 0.5.
				return ((float)recordSize[_recordIndex])/MaxRecordSize;
			}
			return 0;
		}
	}
	
	public bool IsPlaying
	{
		get { return _autoIndex != -1; }
	}
	
	public float PlayTime
	{
		get
		{
			if (_autoIndex != -1) 
			{
				// The fraction played. playIndexs starts at -1, so after the first sample of a
				// 200-sample record this is 1/200.
				return ((float)playIndexs[_autoIndex]+1)/recordSize[_autoIndex];
			}
			return 0;
		}
	}
	
	public void ClearRecord (int index)
	{
		if (index < 0 && index >= wheelRecords.Length)
		{
			throw new System.OverflowException();
		}
		recordSize[index] = 0;
		PersistRecord(index);
	}
	
	public bool HasRecord (int index)
	{
		return index >=0 && index < wheelRecords.Length && recordSize[index] != 0;
	}
	
	public float EarseTime
	{
		get
		{
			if (_isRecordEarse)
			{
				if (_EarseTime > 0)
				{
					// Rises from 0 at the start of the 2-second hold to 1. For example, 1 second
					// left gives 0.5.
					return 1-_EarseTime/2;
				} else {
					return 1;
				}
			} else {
				return 0;
			}
		}
	}
	
	public bool IsRecordEarse
	{
		get { return _isRecordEarse; }
	}
	
	public void RecordEarse ()
	{
		_isRecordEarse = true;
		_EarseTime = 2;
	}
	
	public bool CheckEarse ()
	{
		// True only when the hold ran past zero. The hold is always cleared, so each press gets
		// one check.
		bool result = _isRecordEarse && _EarseTime < 0;
		_isRecordEarse = false;
		return result; 
	}
}
