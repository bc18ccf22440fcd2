/*
 * Adds an AudioSource at start and wires the attached Button so that each click plays the assigned
 * clip as a one-shot.
 */
using UnityEngine;
using UnityEngine.UI;


public class playsound : MonoBehaviour
{
    /// <summary>
    /// These properties look the component up on every access instead of caching it.
    /// </summary>
    private Button button { get { return GetComponent<Button>(); } }
    private AudioSource source { get { return GetComponent<AudioSource>(); } }
    public AudioClip sound;

    // Start is called before the first frame update
    void Start()
    {
        // This must run before source is used, since source finds nothing until the component
        // exists.
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;

        button.onClick.AddListener(() => PlaySound());
    }

    void PlaySound()
    {
		source.PlayOneShot(sound);
    }

}
