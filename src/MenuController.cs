/*
 * Start-menu button handlers, each of which plays the click sound before acting, while Escape
 * hides the credits panel that the credits button opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public AudioSource ClickSound;
    public GameObject CreditsMenu;

    public void OnNewGameButtonPressed()
    {
        ClickSound.Play();
        SceneManager.LoadScene("MainMenuScene");
    }

    public void OnCreditsButtonPressed()
    {
        ClickSound.Play();
        CreditsMenu.SetActive(true);
    }

    public void OnQuitButtonPressed()
    {
        ClickSound.Play();
        // Application.Quit does nothing while the game runs in the editor.
        Application.Quit();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CreditsMenu.SetActive(false);
        }
    }
}
