/*
 * Each frame, draws the attached audio source's 1024-bin spectrum as debug lines in four views:
 * linear, log amplitude, log frequency and log-log, each at its own height or depth offset.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour {
	
	void Start () {
	}


	
	void Update () {

		float[] spectrum = audio.GetSpectrumData( 1024, 0, FFTWindow.BlackmanHarris);
		
		// create a full width representation
		for (int i=1; i<1023; i++) {
            // Index i + 1 peaks at 1023, the last bin, so the loop stays in range.
            Debug.DrawLine(new Vector3(i - 1, spectrum[i] + 10, 0), new Vector3(i, spectrum[i + 1] + 10, 0), Color.red);
            Debug.DrawLine(new Vector3(i - 1, Mathf.Log(spectrum[i - 1]) + 10, 2), new Vector3(i, Mathf.Log(spectrum[i]) + 10, 2), Color.cyan);
            Debug.DrawLine(new Vector3(Mathf.Log(i - 1), spectrum[i - 1] - 10, 1), new Vector3(Mathf.Log(i), spectrum[i] - 10, 1), Color.green);
            Debug.DrawLine(new Vector3(Mathf.Log(i - 1), Mathf.Log(spectrum[i - 1]), 3), new Vector3(Mathf.Log(i), Mathf.Log(spectrum[i]), 3), Color.yellow);
		}
	}
}
