/*
 * On remote copies of a player it turns off the listed components. On the local player it hides
 * the main camera and shows that camera again when this component is disabled.
 */
using Mirror;
using UnityEngine;

public class NetworkScriptDisable : NetworkBehaviour
{
    [SerializeField] private Behaviour[] componentsToDisable;
    [SerializeField] private Camera sceneCamera;

    void Start()
    {
        if (!isLocalPlayer)
        {
            Debug.Log("Not LocalPlayer");
            for (int i = 0; i < componentsToDisable.Length; i++)
            {
                componentsToDisable[i].enabled = false;
            }
        }
        else
        {
            Debug.Log("LocalPlayer");
            // Read before hiding, because Camera.main no longer finds the camera once it is
            // inactive.
            sceneCamera = Camera.main;
            if (sceneCamera != null)
            {
                sceneCamera.gameObject.SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        if (sceneCamera != null)
        {
            sceneCamera.gameObject.SetActive(true);
        }
    }
}
