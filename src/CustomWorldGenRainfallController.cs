/*
 * Drives the rainfall step of the custom world generation wizard, writing seed, preset, noise and
 * wind settings onto the shared WorldMapGenerator and redrawing its preview. Its controls get
 * handlers from this class only once InitCustomWorldGenRainfallListeners runs. Each handler stores
 * its setting, rebuilds precipitationNoiseMap with GeneratePrecipitation, calls
 * CreatePrecipitationRegionTexture and then DrawPreview; the two wind sliders also rebuild
 * shiftedElevationNoiseMap first. Back returns to the temperature panel in climate-zone view. Next
 * opens the magic panel, attaches its listeners and switches the preview to magic zones.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenRainfallController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    public GameObject rainfallPanel;
    public Button rainfallBack;
    public InputField rainfallSeedTextInput;
    public Toggle extraDryPreset;
    public Toggle normalRainfallPreset;
    public Toggle extraWetPreset;
    public Toggle randomRainfallPreset;
    public Slider rainfallScaleSlider;
    public Text rainfallScaleDisplay;
    public Slider rainfallOctaveSlider;
    public Text rainfallOctaveDisplay;
    public Slider rainfallPersistenceSlider;
    public Text rainfallPersistenceDisplay;
    public Slider rainfallLacunaritySlider;
    public Text rainfallLacunarityDisplay;
    public Slider rainfallXOffsetSlider;
    public Text rainfallXOffsetDisplay;
    public Slider rainfallYOffsetSlider;
    public Text rainfallYOffsetDisplay;
    public Slider windXShiftSlider;
    public Text windXShiftDisplay;
    public Slider windYShiftSlider;
    public Text windYShiftDisplay;
    public Button rainfallNextButton;
    public CustomWorldGenTemperatureController customWorldGenTemperature;
    public Toggle tempViewToggle;
    public Toggle rainfallViewToggle;
    public Toggle magicViewToggle;
    public GameObject mapPreview;
    public CustomPreViewToolsUIController viewTools;
    public CustomWorldGenMagicController customWorldGenMagic;

    /// <summary>
    /// AddListener appends and nothing here removes handlers, so every call adds one more copy of
    /// each handler below.
    /// </summary>
    public void InitCustomWorldGenRainfallListeners()
    {
        //Rainfall Panel
        rainfallBack.onClick.AddListener(() =>
        {
            // Undoes the temperature panel's forward step as seen here: the temperature panel is
            // shown, the rainfall view toggle is locked, and the preview switches to climate zones
            // with a regenerated temperature map.
            customWorldGenTemperature.gameObject.SetActive(true);
            gameObject.SetActive(false);
            rainfallViewToggle.interactable = false;
            mapGen.drawMode = WorldMapGenerator.DrawMode.ClimateZones;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
            // Setting isOn raises the toggle's onValueChanged only when its value changes, after
            // the preview above has been drawn.
            tempViewToggle.isOn = true;
        });

        rainfallSeedTextInput.onValueChanged.AddListener((val) =>
        {
            // The seed is the string hash of the text, so the same text gives the same seed only
            // while the runtime hashes strings the same way; each edit, clearing included,
            // regenerates precipitation.
            mapGen.precipSeed = Mathf.RoundToInt(rainfallSeedTextInput.text.GetHashCode());
            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });

        extraDryPreset.onValueChanged.AddListener((val) =>
        {
            // onValueChanged fires on deselection too, so only the toggle being switched on
            // applies its preset and regenerates.
            if (extraDryPreset.isOn == true)
            {
                // Toggle order and preset numbers differ: extra dry passes 2, normal 1, extra wet
                // 3 and random 0, which SetRainfallPreset maps to the named presets.
                SetRainfallPreset(2);
                mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
                mapGen.CreatePrecipitationRegionTexture();
                mapGen.DrawPreview();
            }
        });
        normalRainfallPreset.onValueChanged.AddListener((val) =>
        {
            if (normalRainfallPreset.isOn == true)
            {
                SetRainfallPreset(1);
                mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
                mapGen.CreatePrecipitationRegionTexture();
                mapGen.DrawPreview();
            }
        });
        extraWetPreset.onValueChanged.AddListener((val) =>
        {
            if (extraWetPreset.isOn == true)
            {
                SetRainfallPreset(3);
                mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
                mapGen.CreatePrecipitationRegionTexture();
                mapGen.DrawPreview();
            }
        });
        randomRainfallPreset.onValueChanged.AddListener((val) =>
        {
            if (randomRainfallPreset.isOn == true)
            {
                // 0 has no case of its own and reaches Random through the default branch.
                SetRainfallPreset(0);
                mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
                mapGen.CreatePrecipitationRegionTexture();
                mapGen.DrawPreview();
            }
        });
        rainfallScaleSlider.onValueChanged.AddListener((val) =>
        {
            rainfallScaleDisplay.text = rainfallScaleSlider.value.ToString();
            mapGen.precipitationNoiseScale = rainfallScaleSlider.value;

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallOctaveSlider.onValueChanged.AddListener((val) =>
        {
            rainfallOctaveDisplay.text = rainfallOctaveSlider.value.ToString();
            // Octaves are rounded to a whole number, so 2.4 becomes 2 while the label keeps
            // showing 2.4 unless the slider is limited to whole numbers.
            mapGen.precipitationOctaves = Mathf.RoundToInt(rainfallOctaveSlider.value);

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallPersistenceSlider.onValueChanged.AddListener((val) =>
        {
            rainfallPersistenceDisplay.text = rainfallPersistenceSlider.value.ToString();
            mapGen.precipitationPersistence = rainfallPersistenceSlider.value;

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallLacunaritySlider.onValueChanged.AddListener((val) =>
        {
            rainfallLacunarityDisplay.text = rainfallLacunaritySlider.value.ToString();
            mapGen.precipitationLacunarity = rainfallLacunaritySlider.value;

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallXOffsetSlider.onValueChanged.AddListener((val) =>
        {
            rainfallXOffsetDisplay.text = rainfallXOffsetSlider.value.ToString();
            // Only x changes; y keeps the value set by the Y offset slider or earlier setup.
            mapGen.precipitationOffset.x = rainfallXOffsetSlider.value;

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallYOffsetSlider.onValueChanged.AddListener((val) =>
        {
            rainfallYOffsetDisplay.text = rainfallYOffsetSlider.value.ToString();
            mapGen.precipitationOffset.y = rainfallYOffsetSlider.value;

            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        windXShiftSlider.onValueChanged.AddListener((val) =>
        {
            windXShiftDisplay.text = windXShiftSlider.value.ToString();
            // rainShift is separate from precipitationOffset; these two wind sliders are the only
            // handlers here that rebuild shiftedElevationNoiseMap, and they do it before
            // GeneratePrecipitation is called.
            mapGen.rainShift.x = windXShiftSlider.value;

            mapGen.shiftedElevationNoiseMap = mapGen.GenerateShiftedElevation();
            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        windYShiftSlider.onValueChanged.AddListener((val) =>
        {
            windYShiftDisplay.text = windYShiftSlider.value.ToString();
            mapGen.rainShift.y = windYShiftSlider.value;

            mapGen.shiftedElevationNoiseMap = mapGen.GenerateShiftedElevation();
            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();
        });
        rainfallNextButton.onClick.AddListener(() =>
        {
            // The magic panel is shown and its listeners attached on each press, its view toggle
            // unlocked, and the preview switched to magic zones with a freshly generated magic
            // map.
            gameObject.SetActive(false);
            customWorldGenMagic.gameObject.SetActive(true);
            customWorldGenMagic.InitCustomWorldGenMagicListeners();
            magicViewToggle.interactable = true;
            mapGen.drawMode = WorldMapGenerator.DrawMode.MagicZones;
            mapGen.magicNoiseMap = mapGen.GenerateMagicEnergies();
            mapGen.CreateMagicRegionTexture();
            mapGen.DrawPreview();
            // Turning the magic view toggle on raises its onValueChanged only if it was off, after
            // the preview is already drawn.
            magicViewToggle.isOn = true;
        });
    }

    /// <summary>
    /// Maps a preset number to mapGen.precipPreset without regenerating anything, so callers
    /// rebuild the map, texture and preview themselves. 1 is Normal, 2 ExtraDry, 3 ExtraWet; 0 or
    /// any other number, such as 4, selects Random.
    /// </summary>
    public void SetRainfallPreset(int preset)
    {
        switch (preset)
        {
            case 1:
                mapGen.precipPreset = WorldMapGenerator.PrecipPreset.Normal;
                break;
            case 2:
                mapGen.precipPreset = WorldMapGenerator.PrecipPreset.ExtraDry;
                break;
            case 3:
                mapGen.precipPreset = WorldMapGenerator.PrecipPreset.ExtraWet;
                break;
            default:
                mapGen.precipPreset = WorldMapGenerator.PrecipPreset.Random;
                break;
        }
    }
}
