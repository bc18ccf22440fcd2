/*
 * Activates the assigned object when dostuff is called, for example from a button.
 */
using UnityEngine;


public class creditson : MonoBehaviour {
    public GameObject go;
 
    public void dostuff()
        {
            go.SetActive(true);
        }
}
