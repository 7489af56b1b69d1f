/*
 * While the source plays, fills the shared spectrum and waveform buffers and stores the mean of
 * the spectrum samples in GlobalData.g_averageSpectrumVal.
 */
using UnityEngine;
using System;

public class bSpectrumUpdate : MonoBehaviour {
	public AudioSource audioSource;
	
	void Update()
	{				
		if(audioSource.isPlaying)
		{		
			audioSource.GetSpectrumData(GlobalData.g_spectrumSamples, 0, FFTWindow.Rectangular);
			GlobalData.g_averageSpectrumVal = GlobalData.g_spectrumSamples[0];
			
			// The sum starts from element 0, so the spectrum buffer must not be empty.
			for(int i=1; i < GlobalData.g_spectrumSamples.Length; ++ i)
			{
				GlobalData.g_averageSpectrumVal += GlobalData.g_spectrumSamples[i];
			}
			
			GlobalData.g_averageSpectrumVal /= Convert.ToSingle(GlobalData.g_spectrumSamples.Length);
			
			audioSource.GetOutputData(GlobalData.g_waveDataSamples, 0);
		}
	}
}
