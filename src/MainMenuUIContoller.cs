/*
 * Main menu actions: on start it enables the enter-world button if the persistent data folder
 * holds a save. Other buttons load the world generation scene or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuUIContoller : MonoBehaviour
{
    public Button enterWorld;

    private void Start()
    {
        CheckForExistingWorlds();
    }

    private void CheckForExistingWorlds()
    {
        string[] files = System.IO.Directory.GetFiles(Application.persistentDataPath);
        foreach (string file in files)
        {
            // Contains matches ".save" anywhere in the full path. The button is only switched on
            // here, never off.
            if (file.Contains(".save"))
            {
                enterWorld.interactable = true;
            }
        }
    }

    public void GoToCreateNewWorldScene()
    {
        SceneManager.LoadScene("WorldGeneration");
    }

    public void GoToEnterWorldScene()
    {
    }

    public void GoToOptions()
    {
    }

    public void GoToMods()
    {
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
