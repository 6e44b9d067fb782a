/*
 * Drives the magic step of the custom world generation wizard by writing UI choices onto the
 * shared WorldMapGenerator and redrawing its preview. The controls get no handlers from this class
 * until InitCustomWorldGenMagicListeners runs, which the rainfall panel's Next button does. Every
 * seed, preset and slider handler follows one sequence: store the setting on mapGen, rebuild
 * magicNoiseMap with GenerateMagicEnergies, call CreateMagicRegionTexture, then DrawPreview. Back
 * returns to the rainfall panel in precipitation view. Next hides the preview tools and calls
 * world, magic energy and feature generation.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenMagicController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    public WorldController worldController;
    public WorldMapFeaturesController worldMapFeatureController;
    public MagicEnergyController meController;
    public GameObject magicPanel;
    public Button magicBack;
    public InputField magicSeedTextInput;
    public Toggle nvsPreset;
    public Toggle svnPreset;
    public Toggle wvePreset;
    public Toggle evwPreset;
    public Toggle surroundedPreset;
    public Toggle heartOfDarknessPreset;
    public Toggle randomMagicPreset;
    public Slider magicScaleSlider;
    public Text magicScaleDisplay;
    public Slider magicOctaveSlider;
    public Text magicOctaveDisplay;
    public Slider magicPersistenceSlider;
    public Text magicPersistenceDisplay;
    public Slider magicLacunaritySlider;
    public Text magicLacunarityDisplay;
    public Slider magicXOffsetSlider;
    public Text magicXOffsetDisplay;
    public Slider magicYOffsetSlider;
    public Text magicYOffsetDisplay;
    public Button magicNextButton;
    public CustomWorldGenRainfallController customWorldGenRainfall;
    public Toggle rainfallViewToggle;
    public Toggle magicViewToggle;
    public GameObject mapPreview;
    public CustomPreViewToolsUIController viewTools;
    public CustomGenViewToolsUIController genViewTools;
    public CustomWorldGenFeaturesController customWorldGenFeature;

    /// <summary>
    /// AddListener appends, and nothing here removes handlers, so each call adds one more copy of
    /// every handler below.
    /// </summary>
    public void InitCustomWorldGenMagicListeners()
    {
        //Magic Panel
        magicBack.onClick.AddListener(() =>
        {
            // Undoes the rainfall panel's Next: the rainfall panel is shown again, the magic view
            // toggle is locked, and the preview switches to precipitation zones with a freshly
            // generated precipitation map.
            customWorldGenRainfall.gameObject.SetActive(true);
            gameObject.SetActive(false);
            magicViewToggle.interactable = false;
            mapGen.drawMode = WorldMapGenerator.DrawMode.PrecipZone;
            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
            // Setting isOn raises the toggle's onValueChanged only when the value actually
            // changes, so any handlers on it run after the preview is already drawn.
            rainfallViewToggle.isOn = true;
        });

        magicSeedTextInput.onValueChanged.AddListener((val) =>
        {
            // The seed is the string hash of the text, so the same text gives the same seed only
            // while the runtime hashes strings the same way; every edit, including clearing the
            // field, regenerates the map.
            mapGen.magicSeed = Mathf.RoundToInt(magicSeedTextInput.text.GetHashCode());
            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });

        nvsPreset.onValueChanged.AddListener((val) =>
        {
            // onValueChanged also fires when a toggle turns off, so this check lets only the
            // toggle being switched on apply its preset and regenerate; a deselection does
            // nothing.
            if (nvsPreset.isOn == true)
            {
                SetMagicPreset(1);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        svnPreset.onValueChanged.AddListener((val) =>
        {
            if (svnPreset.isOn == true)
            {
                SetMagicPreset(2);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        evwPreset.onValueChanged.AddListener((val) =>
        {
            if (evwPreset.isOn == true)
            {
                // evwPreset passes 3, which SetMagicPreset maps to GoodVsEvilEW, and wvePreset
                // below passes 4 for GoodVsEvilWE, so the listener order differs from the
                // numbering.
                SetMagicPreset(3);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        wvePreset.onValueChanged.AddListener((val) =>
        {
            if (wvePreset.isOn == true)
            {
                SetMagicPreset(4);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        surroundedPreset.onValueChanged.AddListener((val) =>
        {
            if (surroundedPreset.isOn == true)
            {
                SetMagicPreset(5);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        heartOfDarknessPreset.onValueChanged.AddListener((val) =>
        {
            if (heartOfDarknessPreset.isOn == true)
            {
                SetMagicPreset(6);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        randomMagicPreset.onValueChanged.AddListener((val) =>
        {
            if (randomMagicPreset.isOn)
            {
                // 0 is not a listed case in SetMagicPreset, so it falls to the default branch and
                // selects Random.
                SetMagicPreset(0);
                mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
                mapGen.CreateMagicRegionTexture();
                mapGen.DrawPreview();
            }
        });
        magicScaleSlider.onValueChanged.AddListener((val) =>
        {
            // The label shows the slider value as entered, and the generator receives the same
            // float unchanged as its noise scale.
            magicScaleDisplay.text = magicScaleSlider.value.ToString();
            mapGen.magicNoiseScale = magicScaleSlider.value;

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicOctaveSlider.onValueChanged.AddListener((val) =>
        {
            magicOctaveDisplay.text = magicOctaveSlider.value.ToString();
            // Octaves are stored as a whole number: 3.6 rounds to 4, while the label above still
            // shows 3.6 unless the slider is limited to whole numbers.
            mapGen.magicOctaves = Mathf.RoundToInt(magicOctaveSlider.value);

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicPersistenceSlider.onValueChanged.AddListener((val) =>
        {
            magicPersistenceDisplay.text = magicPersistenceSlider.value.ToString();
            mapGen.magicPersistence = magicPersistenceSlider.value;

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicLacunaritySlider.onValueChanged.AddListener((val) =>
        {
            magicLacunarityDisplay.text = magicLacunaritySlider.value.ToString();
            mapGen.magicLacunarity = magicLacunaritySlider.value;

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicXOffsetSlider.onValueChanged.AddListener((val) =>
        {
            magicXOffsetDisplay.text = magicXOffsetSlider.value.ToString();
            // Only the x component changes; y keeps whatever the Y offset slider or earlier setup
            // left in it.
            mapGen.magicOffset.x = magicXOffsetSlider.value;

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicYOffsetSlider.onValueChanged.AddListener((val) =>
        {
            magicYOffsetDisplay.text = magicYOffsetSlider.value.ToString();
            mapGen.magicOffset.y = magicYOffsetSlider.value;

            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
        });
        magicNextButton.onClick.AddListener(() =>
        {
            // This panel, the map preview and the preview tools are hidden before the generation
            // view tools appear.
            gameObject.SetActive(false);
            mapPreview.SetActive(false);
            viewTools.gameObject.SetActive(false);
            genViewTools.gameObject.SetActive(true);
            genViewTools.InitViewTools();
            mapGen.GenerateWorldAndBiomes();
            // Each object in this sequence is activated before its method is called, so on a first
            // activation Unity has already run that object's Awake and OnEnable.
            worldController.gameObject.SetActive(true);
            worldController.GenerateWorld();
            // worldMapFeatureController is only activated; no method is called on it here.
            worldMapFeatureController.gameObject.SetActive(true);
            meController.gameObject.SetActive(true);
            meController.GenerateMagicEnergy();
            customWorldGenFeature.gameObject.SetActive(true);
            // Feature panel listeners are attached last, after world and magic energy generation
            // have been called; like the other Init methods, a second press adds another set.
            customWorldGenFeature.InitCustomWorldGenFeaturesListeners();
        });
    }

    /// <summary>
    /// Maps a preset number to mapGen.magicPreset and regenerates nothing, so callers rebuild the
    /// noise map, texture and preview themselves. 1 to 6 select GoodVsEvilNS, GoodVsEvilSN,
    /// GoodVsEvilEW, GoodVsEvilWE, Surrounded and HeartOfDarkness; 0 or any other number, such as 7
    /// or -1, falls to Random.
    /// </summary>
    public void SetMagicPreset(int preset)
    {
        switch (preset)
        {
            case 1:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.GoodVsEvilNS;
                break;
            case 2:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.GoodVsEvilSN;
                break;
            case 3:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.GoodVsEvilEW;
                break;
            case 4:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.GoodVsEvilWE;
                break;
            case 5:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.Surrounded;
                break;
            case 6:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.HeartOfDarkness;
                break;
            default:
                mapGen.magicPreset = WorldMapGenerator.MagicPreset.Random;
                break;
        }
    }
}
