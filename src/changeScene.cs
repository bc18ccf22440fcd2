/*
 * Menu button handlers that load the Options, mainmenu or Prototype scene by name, or quit the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class changeScene : MonoBehaviour
{
    public void GotoOptionsScene() {
        SceneManager.LoadScene("Options");
    }
    public void GotoMenuScene() {
        SceneManager.LoadScene("mainmenu");
    }
    public void EndGame() {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
    public void playGame() {
        SceneManager.LoadScene("Prototype");
    }

}
