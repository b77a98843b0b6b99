/*
 * Pulses the object's uniform scale to the audio each frame. The RMS loudness in decibels and the
 * strongest spectrum bin inside a chosen band each add to a decaying value. That value is smoothed
 * and added to the starting x scale.
 */
using UnityEngine;

public class BeatVisualizer : MonoBehaviour {
	public AudioSource audioSource;

	public float cutoff = 0.02f;
	public float dbCutoff;
	public float pitchCutoff = 70f;
	[Range(0,24000)]
	public int lowerHz;
	[Range(0,24000)]
	public int upperHz = 24000;
	
	private int sampleSize = 1024;
	private float refValue = 0.1f;
	private float curScale =0f;
	private float origScale;
	private float laggingScale;

	private float[] spectrum;
	private float[] samples;
	
	// Use this for initialization
	void Start () {
		spectrum = new float[sampleSize];
		samples = new float[sampleSize];
		origScale = this.gameObject.transform.localScale.x;
		laggingScale = 0f;
	}
	
	void Update () {
		audioSource.GetOutputData(samples, 0);
		float sum = 0f;
		for(int i = 0; i < sampleSize; i++){
			sum += samples[i] * samples[i];
		}
		var rmsValue = Mathf.Sqrt(sum/sampleSize); 
		var dbValue = 20*Mathf.Log10(rmsValue/refValue); 
		
		// Silent output gives an RMS of 0, so Log10 returns negative infinity; this floor keeps
		// the level finite at -160.
		if (dbValue < -160) dbValue = -160;
		audioSource.GetSpectrumData(spectrum, 0, FFTWindow.BlackmanHarris);
		
		float maxV = 0;
		var maxN = 0;
		// Each bin spans 24000/1024 ≈ 23.4 Hz, so lowerHz 6000 gives iStart 256 and the default
		// upperHz gives iEnd 1024.
		var iStart = (int)(sampleSize*(lowerHz/24000f));
		var iEnd = (int)(sampleSize*(upperHz/24000f));
		for (int i=iStart; i<iEnd; i++) 
		{ // find max 
			float v = spectrum[i];
			if(v > maxV && v > cutoff){
				maxV = v;
				maxN = i; // maxN is the index of max
			}
		}
		float freqN = maxN; // pass the index to a float variable
		if (maxN > 0 && maxN < sampleSize-1) 
		{ // interpolate index using neighbours
			float dL = spectrum[maxN-1];
			float dR = spectrum[maxN+1];
			freqN = maxN + 0.5f*(dR*dR-dL*dL);
		}
		
		// Bin to Hz: freqN 10 gives 10 × 24000 / 1024 ≈ 234.4 Hz.
		float pitchValue = freqN*24000/(sampleSize);

		if(dbValue > dbCutoff){
			curScale += dbValue/30f;
		} 
		if(pitchValue > pitchCutoff){
			curScale += 0.07f * (pitchValue/100);
		}
		// Scaling by 0.7 every frame lets the pulse die away once neither threshold is met.
		curScale *= 0.7f;

		laggingScale = Mathf.Lerp(laggingScale, curScale, 0.8f);
		var finalScale = laggingScale * 0.5f;

		this.gameObject.transform.localScale = new Vector3(origScale + finalScale, origScale + finalScale, origScale + finalScale);

	}
}
