/*
 * Runs the volcanic step of the setup. Each control writes one volcanic setting on the shared
 * WorldMapGenerator and then reruns the whole elevation chain: it regenerates elevation,
 * regenerates volcanic activity, runs AdjustElevationMap, remakes both region textures and
 * redraws. Presets go through SetVolcanicPreset, and the sliders echo their values in the matching
 * Text. Back returns to the elevation panel with the region view; Next opens the temperature
 * panel, registers its listeners and draws the first climate preview.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenVolcanicController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    public GameObject volcanicPanel;

    public Button volcanicBack;

    //volcanic activity preset
    public InputField volcanicSeedTextInput;
    public Toggle noVolcanicPreset;
    public Toggle lowVolcanicPreset;
    public Toggle highVolcanicPreset;

    public Slider volcanicScaleSlider;
    public Text volcanicScaleDisplay;

    public Slider volcanicOctaveSlider;
    public Text volcanicOctaveDisplay;

    public Slider volcanicPersistenceSlider;
    public Text volcanicPersistenceDisplay;

    public Slider volcanicLacunaritySlider;
    public Text volcanicLacunarityDisplay;

    public Slider volcanicXOffsetSlider;
    public Text volcanicXOffsetDisplay;

    public Slider volcanicYOffsetSlider;
    public Text volcanicYOffsetDisplay;

    public Button volcanicNextButton;

    public CustomWorldGenElevationController customWorldGenElevation;

    public Toggle elevationViewToggle;
    public Toggle volcanicViewToggle;
    public Toggle tempViewToggle;
    public GameObject mapPreview;
    public CustomPreViewToolsUIController viewTools;
    public CustomWorldGenTemperatureController customWorldGenTemp;
    /// <summary>
    /// AddListener appends, so each call to this method adds another copy of every delegate.
    /// </summary>
    public void InitCustomWorldGenVolcanicListeners()
    {
        volcanicBack.onClick.AddListener(delegate
        {
            // Back reactivates the elevation controller, hides this panel through its panel object
            // and locks the volcanic view toggle again.
            customWorldGenElevation.gameObject.SetActive(true);

            volcanicPanel.SetActive(false);

            volcanicViewToggle.interactable = false;
            // The chain is rebuilt from fresh noise rather than cached maps, so the preview
            // reflects every current elevation and volcanic setting.
            mapGen.drawMode = WorldMapGenerator.DrawMode.RegionMap; //displays the regions instead of the terrain types
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();


            // Selects the elevation view once the redraw is done.
            elevationViewToggle.isOn = true;
        });

        //volcanic preset seed
        volcanicSeedTextInput.onValueChanged.AddListener(delegate
        {
            // Only the volcanic seed changes, but the chain begins with a new elevation map, so
            // elevation is regenerated each time as well.
            mapGen.volcanicSeed = Mathf.RoundToInt(volcanicSeedTextInput.text.GetHashCode());

            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        //volcanicPreset
        noVolcanicPreset.onValueChanged.AddListener(delegate
        {
            // Preset ids: 0 none, 1 rare, 2 common. The isOn test skips the event raised when a
            // toggle turns off.
            if (noVolcanicPreset.isOn)
            {
                SetVolcanicPreset(0);
                // This is the same rebuild sequence every control here uses: both noise maps, then
                // the adjustment, then both textures, then the draw.
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        lowVolcanicPreset.onValueChanged.AddListener(delegate
        {
            if (lowVolcanicPreset.isOn)
            {
                SetVolcanicPreset(1);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        highVolcanicPreset.onValueChanged.AddListener(delegate
        {
            if (highVolcanicPreset.isOn)
            {
                SetVolcanicPreset(2);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        //volcanic noise
        volcanicScaleSlider.onValueChanged.AddListener(delegate
        {
            // The raw slider value is shown and stored; only octaves are rounded before reaching
            // the generator.
            volcanicScaleDisplay.text = volcanicScaleSlider.value.ToString();
            mapGen.volcanicNoiseScale = volcanicScaleSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        volcanicOctaveSlider.onValueChanged.AddListener(delegate
        {
            volcanicOctaveDisplay.text = volcanicOctaveSlider.value.ToString();
            // Rounded to whole octaves, e.g. a slider at 2.4 gives 2 while the display shows 2.4.
            mapGen.volcanicOctaves = Mathf.RoundToInt(volcanicOctaveSlider.value);
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        volcanicPersistenceSlider.onValueChanged.AddListener(delegate
        {
            volcanicPersistenceDisplay.text = volcanicPersistenceSlider.value.ToString();
            mapGen.volcanicPersistence = volcanicPersistenceSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        volcanicLacunaritySlider.onValueChanged.AddListener(delegate
        {
            volcanicLacunarityDisplay.text = volcanicLacunaritySlider.value.ToString();
            mapGen.volcanicLacunarity = volcanicLacunaritySlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        volcanicXOffsetSlider.onValueChanged.AddListener(delegate
        {
            volcanicXOffsetDisplay.text = volcanicXOffsetSlider.value.ToString();
            // The x and y offsets come from separate sliders, each leaving the other component
            // unchanged.
            mapGen.volcanicOffset.x = volcanicXOffsetSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        volcanicYOffsetSlider.onValueChanged.AddListener(delegate
        {
            volcanicYOffsetDisplay.text = volcanicYOffsetSlider.value.ToString();
            mapGen.volcanicOffset.y = volcanicYOffsetSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });


        volcanicNextButton.onClick.AddListener(delegate
        {            
            // The temperature listeners are registered before the climate preview is drawn.
            volcanicPanel.SetActive(false);
            customWorldGenTemp.gameObject.SetActive(true);
            customWorldGenTemp.InitCustomWorldGenTempListeners();

            tempViewToggle.interactable = true;

            // Only temperature is generated here; the elevation and volcanic maps from this step
            // are not regenerated.
            mapGen.drawMode = WorldMapGenerator.DrawMode.ClimateZones; //displays the regions instead of the terrain types
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();

            // Turns the temperature view on after the draw, so it is the one selected.
            tempViewToggle.isOn = true;
        });

    }

    public void SetVolcanicPreset(int preset)
    {
        // Any id other than 1 or 2, including 0, falls to NoVolcanoes.
        switch (preset)
        {
            case 1:
                mapGen.volcanicPreset = WorldMapGenerator.VolcanicPreset.RareVolcanicActivity;
                break;
            case 2:
                mapGen.volcanicPreset = WorldMapGenerator.VolcanicPreset.CommonVolcanicActivity;
                break;
            default:
                mapGen.volcanicPreset = WorldMapGenerator.VolcanicPreset.NoVolcanoes;
                break;
        }
    }
}
