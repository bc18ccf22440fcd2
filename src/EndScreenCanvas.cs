/*
 * Stops the Mirror network client, then loads the mainmenu scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mirror;


public class EndScreenCanvas : NetworkBehaviour
{
    
    public void LoadMainMenu()
    {
        Debug.Log("Loading Main Menu");

        NetworkManager.singleton.StopClient();
        SceneManager.LoadScene("mainmenu");
    }

}
