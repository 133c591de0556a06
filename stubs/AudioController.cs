// Stand-in for the audio toolkit's AudioController: plays no sound, prints what it is asked.
public static class AudioController {
	public static void Play (string name) {
		UnityEngine.Debug.Log ("Audio play " + name);
	}
	public static void Stop (string name) {
		UnityEngine.Debug.Log ("Audio stop " + name);
	}
}
