using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class quality : MonoBehaviour
{
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }
    public AudioClip sound;

    private TMP_Dropdown dp;
    public void giveint() {
		dp = GetComponent<TMP_Dropdown>();
		print(dp);
        // The dropdown option index is used directly as the quality level, so option order must
        // match the Quality settings list.
        QualitySettings.SetQualityLevel(dp.value);
		
	    if (source == null) gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        source.PlayOneShot(sound);
    }

   
}
