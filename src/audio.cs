/*
 * Plays hover, click and exit clips as one-shots on a shared AudioSource, for UI event callbacks.
 */
using UnityEngine;

public class audio : MonoBehaviour
{
	public AudioSource myFx;
	
	public AudioClip hover;
	public AudioClip exit;
	public AudioClip click;
	
	public void HoverSound() {
		myFx.PlayOneShot(hover);
	}
	public void ClickSound(){
		myFx.PlayOneShot(click);
	}
	public void backkSound(){
		myFx.PlayOneShot(exit);
	}
	
	

}
