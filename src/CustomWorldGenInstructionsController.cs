/*
 * Handles the custom world generation instructions panel: cancel loads the MainMenu scene, and
 * begin swaps this panel for the size panel, sets up that panel's listeners and shows the world
 * name banner.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CustomWorldGenInstructionsController : MonoBehaviour {
    public GameObject customGenerationInstructions;
    public Button cancelCustomWorldGenButton;
    public Button beginCustomWorldGenButton;
    public CustomWorldGenSizeController customWorldGenSizePanel;
    public GameObject worldNameBanner;

    public void InitCustomGenInstructionsListeners() {
        cancelCustomWorldGenButton.onClick.AddListener(() => {
            ReturnToMainMenu();
        });

        beginCustomWorldGenButton.onClick.AddListener(() => {
            customWorldGenSizePanel.gameObject.SetActive(true);
            // The handler keeps running after its own object is deactivated, so the calls below
            // still happen.
            gameObject.SetActive(false);
            customWorldGenSizePanel.InitCustomWorldGenSizeListeners();
            worldNameBanner.gameObject.SetActive(true);
        });
    }

    public void ReturnToMainMenu() {
        SceneManager.LoadScene("MainMenu");
    }
}
