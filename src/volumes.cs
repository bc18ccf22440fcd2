/*
 * Copies the slider's value into the mixer's exposed volume parameter when givefloat is called.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using TMPro;


public class volumes : MonoBehaviour
{

	public AudioMixer audioMixer;
	float s1;
	private Slider slider;
	public void givefloat() {
		slider = GetComponent<Slider>();
		// The value is passed without conversion, so the slider range must be in the parameter's
		// units.
		audioMixer.SetFloat("volume", slider.value);
		
	}
}
