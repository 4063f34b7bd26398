/*
 * Menu buttons: start loads the next scene in build order, and quit closes the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManu : MonoBehaviour
{
	public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex +1);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
