/*
 * Links view toggles to feature controller objects: once InitViewTools runs, switching the magic,
 * water, geologic, flora or faction toggle on shows the matching object and switching it off hides
 * it. The faction toggle drives two objects, faction and construction, together. The elevation,
 * volcanism, temperature, rainfall and biome toggles get no listener here.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomGenViewToolsUIController : MonoBehaviour
{

    //EDITOR REFERENCES

    public WorldMapGenerator mapGen;

    public GameObject meController;
    public GameObject wfController;
    public GameObject gfController;
    public GameObject vfController;
    public GameObject fController;
    public GameObject cController;

    public GameObject viewToolsPanel;

    public Toggle elevationViewToggle;
    public Toggle volcanismViewToggle;
    public Toggle tempViewToggle;
    public Toggle rainfallViewToggle;
    public Toggle waterFeaturesViewToggle;
    public Toggle biomesViewToggle;
    public Toggle geologicViewToggle;
    public Toggle floraViewToggle;
    public Toggle magicViewToggle;
    public Toggle factionViewToggle;

    //PUBLIC METHODS

    public void InitViewTools()
    {
        // Each listener reads isOn instead of the passed value a; both hold the new state, because
        // Unity raises onValueChanged after the toggle has changed.
        magicViewToggle.onValueChanged.AddListener((a) =>
        {
            if (magicViewToggle.isOn) { meController.SetActive(true); }
            else { meController.SetActive(false); }
        });

        waterFeaturesViewToggle.onValueChanged.AddListener((a) =>
        {
            if (waterFeaturesViewToggle.isOn) { wfController.SetActive(true); }
            else { wfController.SetActive(false); }
        });

        geologicViewToggle.onValueChanged.AddListener((a) =>
        {
            if (geologicViewToggle.isOn) { gfController.SetActive(true); }
            else { gfController.SetActive(false); }
        });

        floraViewToggle.onValueChanged.AddListener((a) =>
        {
            if (floraViewToggle.isOn) { vfController.SetActive(true); }
            else { vfController.SetActive(false); }
        });

        factionViewToggle.onValueChanged.AddListener((a) =>
        {
            // Both objects follow one state, so this toggle never shows the faction and
            // construction layers apart.
            if (factionViewToggle.isOn) { fController.SetActive(true); cController.SetActive(true); }
            else { fController.SetActive(false); cController.SetActive(false); }
        });
    }
}
