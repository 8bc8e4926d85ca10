/*
 * Logs the audio DSP buffer size and count, then initializes and starts CarApi and makes one Run
 * call.
 */
using UnityEngine;

public class TestAPI : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
		int bufferLength,numBuffers; 
		AudioSettings.GetDSPBufferSize(out bufferLength, out numBuffers);
		Debug.Log("blen:"+bufferLength+",numb:"+numBuffers);
		CarApi.Init();
		CarApi.Start();
		CarApi.Run(128, CarDir.E);
	}
}
