/*
 * Shows or hides the assigned object, for hover or button events.
 */
using UnityEngine;


public class spawnlabel : MonoBehaviour {
    public GameObject go;
 
    public void show()
        {
            go.SetActive(true);
        }
    public void hide() {
        go.SetActive(false);
    }
}
