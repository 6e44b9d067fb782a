/*
 * Runs the feature step of custom world generation as a fixed chain: rivers, then geologic
 * features, flora, factions and constructions. Each generate button unlocks the next step's inputs
 * and switches on its own view toggle, and the constructions button unlocks finalization. Seed
 * inputs hash their text into the shared WorldMapGenerator, and the count sliders write rounded
 * values there. Each generate button reseeds its controller from the stored seed just before
 * generating. InitCustomWorldGenFeaturesListeners attaches all of this, then sizes the river and
 * ruin sliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenFeaturesController : MonoBehaviour
{

    //EDITOR REFERENCES

    public WorldMapGenerator mapGen;
    public WorldController worldController;
    public MagicEnergyController meController;
    public WaterFeatureController wfController;
    public GeologicFeatureController gfController;
    public FactionController fController;
    public ConstructionController cController;
    public FloraFeatureController vfController;
    public MouseController mouseController;

    public GameObject featuresPanel;

    public Button featuresBack;

    public InputField riverSeedTextInput;
    public Slider riverCountSlider;
    public Text riverCountDisplay;
    public Button genRiversButton;

    public InputField geologicSeedTextInput;
    public Button genGeologicButton;

    public InputField floraSeedTextInput;
    public Button genFloraButton;

    public InputField factionSeedTextInput;
    public Slider factionCountSlider;
    public Text factionCountDisplay;
    public Button genFactionsButton;

    public InputField constructionsSeedTextInput;
    public Slider ruinCountSlider;
    public Text ruinCountDisplay;
    public Button genConstructionsButton;
    public Button goToFinalizeButton;

    public CustomWorldGenMagicController customWorldGenMagic;

    public Toggle factionViewToggle;
    public Toggle riverViewToggle;
    public Toggle floraViewToggle;
    public Toggle geoViewToggle;

    public GameObject mapPreview;
    public CustomPreViewToolsUIController preViewTools;
    public CustomGenViewToolsUIController viewTools;
    public WorldGenUIMainController worldGenMain;

    public GameObject finalizationPanel;

    //PUBLIC METHODS

    public void InitCustomWorldGenFeaturesListeners()
    {
        // Going back restores the magic step: it hides this panel, the preview and the generation
        // view tools, and brings the preview tools back.
        featuresBack.onClick.AddListener(() =>
        {
            customWorldGenMagic.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
            mapPreview.SetActive(false);
            viewTools.gameObject.SetActive(false);
            preViewTools.gameObject.SetActive(true);
        });

        riverSeedTextInput.onValueChanged.AddListener((a) =>
        {
            // The water controller is seeded with the new seed once the text is hashed in, so the
            // slider maximum below is computed under that seed.
            mapGen.riverSeed = Mathf.RoundToInt(riverSeedTextInput.text.GetHashCode());
            wfController.SeedWaterFeatureController(mapGen.riverSeed);
            riverCountSlider.maxValue = Mathf.RoundToInt(wfController.ComputeWaterSourceCount() * 0.8f);
        });
        // The geologic, flora and faction seeds are hashed the same way and passed straight to
        // their controllers. The construction seed below is only stored; it reaches its controller
        // when the constructions button is pressed.
        geologicSeedTextInput.onValueChanged.AddListener((a) =>
        {
            mapGen.geologicSeed = Mathf.RoundToInt(geologicSeedTextInput.text.GetHashCode());
            gfController.SeedGeologicFeatureController(mapGen.geologicSeed);
        });
        floraSeedTextInput.onValueChanged.AddListener((a) =>
        {
            mapGen.floraSeed = Mathf.RoundToInt(floraSeedTextInput.text.GetHashCode());
            vfController.SeedFloraFeatureController(mapGen.floraSeed);
        });
        factionSeedTextInput.onValueChanged.AddListener((a) =>
        {
            mapGen.factionSeed = Mathf.RoundToInt(factionSeedTextInput.text.GetHashCode());
            fController.SeedFactionController(mapGen.factionSeed);
        });
        constructionsSeedTextInput.onValueChanged.AddListener((a) =>
        {
            mapGen.constructionSeed = Mathf.RoundToInt(constructionsSeedTextInput.text.GetHashCode());
        });

        riverCountSlider.onValueChanged.AddListener((a) =>
        {
            SetRiverCount(riverCountSlider.value);
            riverCountDisplay.text = riverCountSlider.value.ToString();
        });
        // The faction controller is reseeded from the last stored seed before the new count is
        // stored, whether or not a faction seed was typed.
        factionCountSlider.onValueChanged.AddListener((a) =>
        {
            fController.SeedFactionController(mapGen.factionSeed);
            SetFactionCount(factionCountSlider.value);
            factionCountDisplay.text = factionCountSlider.value.ToString();
        });
        ruinCountSlider.onValueChanged.AddListener((a) =>
        {
            mapGen.ruinCount = Mathf.RoundToInt(ruinCountSlider.value);
            ruinCountDisplay.text = ruinCountSlider.value.ToString();
        });

        // Reseeding from mapGen.riverSeed right before generating means each press starts the
        // controller from the stored seed, whatever was called on it since the seed was entered.
        genRiversButton.onClick.AddListener(() =>
        {
            wfController.SeedWaterFeatureController(mapGen.riverSeed);
            wfController.GenerateWaterFeatures();
            // Lakes are updated in the world right after the water features are generated and
            // before the next step is unlocked.
            worldController.UpdateLakes();

            // The geologic inputs are made interactable only here, so that step opens after rivers
            // have been generated at least once; each later step follows the same pattern.
            geologicSeedTextInput.interactable = true;
            genGeologicButton.interactable = true;

            riverViewToggle.interactable = true;
            // Setting isOn raises the toggle's listeners when the value changes from off, so any
            // view listener on it runs at once.
            riverViewToggle.isOn = true;
        });
        genGeologicButton.onClick.AddListener(() =>
        {
            gfController.SeedGeologicFeatureController(mapGen.geologicSeed);
            gfController.GenerateGeologicFeatures();

            floraSeedTextInput.interactable = true;
            genFloraButton.interactable = true;

            geoViewToggle.interactable = true;
            geoViewToggle.isOn = true;
        });
        genFloraButton.onClick.AddListener(() =>
        {
            vfController.SeedFloraFeatureController(mapGen.floraSeed);
            vfController.GenerateFloraFeatures();

            factionSeedTextInput.interactable = true;
            genFactionsButton.interactable = true;
            factionCountSlider.interactable = true;

            floraViewToggle.interactable = true;
            floraViewToggle.isOn = true;
        });
        genFactionsButton.onClick.AddListener(() =>
        {
            fController.SeedFactionController(mapGen.factionSeed);
            fController.GenerateFactions();

            constructionsSeedTextInput.interactable = true;
            genConstructionsButton.interactable = true;
            ruinCountSlider.interactable = true;

            factionViewToggle.interactable = true;
            factionViewToggle.isOn = true;
        });
        genConstructionsButton.onClick.AddListener(() =>
        {
            cController.SeedConstructionController(mapGen.constructionSeed);
            cController.GenerateConstructions();

            // Finalizing becomes possible only after constructions have been generated.
            goToFinalizeButton.interactable = true;
        });

        goToFinalizeButton.onClick.AddListener(() =>
        {
            worldController.FinalizeWorld();
            this.gameObject.SetActive(false);
            finalizationPanel.SetActive(true);
            mouseController.enableToolTip(true);
        });

        //setup slider parameters
        wfController.SeedWaterFeatureController(mapGen.riverSeed);
        // The river maximum is 80% of the water sources under the current seed, rounded: 50
        // sources give 40, and 7 sources give Mathf.RoundToInt(5.6) = 6.
        riverCountSlider.maxValue = Mathf.RoundToInt(wfController.ComputeWaterSourceCount() * 0.8f);
        // The ruin maximum grows with the square roots of the map sides: a 256 by 144 map gives 16
        // + 12 = 28.
        ruinCountSlider.maxValue = Mathf.Sqrt(mapGen.mapWidth) + Mathf.Sqrt(mapGen.mapHeight);
    }

    //HELPER METHODS

    public void SetRiverCount(float count)
    {
        // Rounding follows Mathf.RoundToInt, so a half such as 4.5 goes to the even 4.
        mapGen.riverSourceCount = Mathf.RoundToInt(count);
    }

    public void SetFactionCount(float count)
    {
        mapGen.factionCount = Mathf.RoundToInt(count);
    }
}
