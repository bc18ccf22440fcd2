/*
 * At start, fills a resolution dropdown from the display's supported modes and preselects the
 * current one. giveint then applies the chosen entry and plays a sound. Dropdown indices follow
 * the order of the resolutions array, and giveint relies on that.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;

public class reso : MonoBehaviour
{
    public TMP_Dropdown resolutionDropdown;
    Resolution[] resolutions;
     private TMP_Dropdown dropdown;
    public AudioClip sound;
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }
	
		
    void Start()
    {
		resolutions = Screen.resolutions;
	
        resolutionDropdown.ClearOptions();
		
		List<string> options = new List<string>();
		
		// Stays 0 if no listed mode matches the current resolution.
		int currentResolutionIndex = 0;
		// Modes with the same width and height, for example at different refresh rates, each get
		// their own option, and the last match sets the preselection.
		for (int i = 0; i < resolutions.Length; i++)
		{
			string option = resolutions[i].width + " x " + resolutions[i].height;
			options.Add(option);
			
			if(resolutions[i].width == Screen.currentResolution.width)
			{
				if(resolutions[i].height == Screen.currentResolution.height)
				{
					currentResolutionIndex = i;
				}
			}	
		}
		
		resolutionDropdown.AddOptions(options);
		resolutionDropdown.value = currentResolutionIndex;
		resolutionDropdown.RefreshShownValue();

    }
     public void giveint() {
		 // Indexes resolutions with the dropdown on this object, which assumes it is the one Start
		 // filled.
		 dropdown = GetComponent<TMP_Dropdown>();
		 Resolution resolution = resolutions[dropdown.value];
		 // Keeps the present fullscreen state.
		 Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
		 print(resolution.height);
		 
		  if (source == null) gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        source.PlayOneShot(sound);
    }
}
