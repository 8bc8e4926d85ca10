// Stand-in for the car's own link: the car is a device, so each call is printed as "car: ...",
// and its pairing and connection are set by the host.
using System;
using System.Globalization;

public enum CarDir { Stop, Left, Right, Keep, E }

public enum CarSpeed { Medium }

public static class CarApi {
	public static bool isPaired;
	public static bool isConnected;
	static string lastRun;

	static void Print (string call){
		Console.WriteLine("car: " + call);
	}

	public static void Init (){ Print("Init"); }
	public static void Start (){ Print("Start"); }
	public static void Stop (){ Print("Stop"); }
	public static void Destroy (){ Print("Destroy"); }
	public static void Reset (){ Print("Reset"); }
	public static void OnPairingChanged (bool paired){ Print("OnPairingChanged " + paired); }

	// Printed only when it differs from the last Run printed.
	public static void Run (float speed, CarDir dir){
		string run = "Run " + speed.ToString("F2", CultureInfo.InvariantCulture) + " " + dir;
		if(run != lastRun) Print(run);
		lastRun = run;
	}
}
