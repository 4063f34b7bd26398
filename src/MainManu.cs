using UnityEngine;
using UnityEngine.SceneManagement;

public class MainManu : MonoBehaviour
{
	public void PlayGame()
    {
        Scene currentS = SceneManager.GetActiveScene();
        // The game scene must follow the menu in build order.
        SceneManager.LoadScene(currentS.buildIndex +1);
    }
    public void Quit()
    {
        Application.Quit();
    }
}
