/*
 * Applies the quality level picked in this object's dropdown and plays a confirmation sound,
 * adding an AudioSource on first use.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class quality : MonoBehaviour
{
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }
    public AudioClip sound;

    private TMP_Dropdown dropdown;
    public void giveint() {
		dropdown = GetComponent<TMP_Dropdown>();
		print(dropdown);
        // The dropdown index is used directly as the quality level, so the option order must match
        // the project's quality list.
        QualitySettings.SetQualityLevel(dropdown.value);
		
	    // The source property calls GetComponent again, so after AddComponent it finds the new
	    // component.
	    if (source == null) gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        source.PlayOneShot(sound);
    }

   
}
