/*
 * Runs the temperature step of the setup. Each control writes one temperature setting on the
 * shared WorldMapGenerator, then rebuilds only the temperature map, its region texture and the
 * preview, in that order. Preset toggles pick the temperature layout through SetTempPreset, and
 * the sliders set noise parameters and echo their values in the matching Text. Back returns to the
 * volcanic panel and redraws the volcanic view; Next opens the rainfall panel, registers its
 * listeners and draws a first precipitation preview.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenTemperatureController : MonoBehaviour
{
    public WorldMapGenerator mapGen;
    public GameObject tempPanel;

    public Button tempBack;

    //temperature preset
    public InputField tempSeedTextInput;
    public Toggle northPolePreset;
    public Toggle southPolePreset;
    public Toggle bothPolesPreset;
    public Toggle elevationTempPreset;
    public Toggle randomTempPreset;

    public Slider tempScaleSlider;
    public Text tempScaleDisplay;

    public Slider tempOctaveSlider;
    public Text tempOctaveDisplay;

    public Slider tempPersistenceSlider;
    public Text tempPersistenceDisplay;

    public Slider tempLacunaritySlider;
    public Text tempLacunarityDisplay;

    public Slider tempXOffsetSlider;
    public Text tempXOffsetDisplay;

    public Slider tempYOffsetSlider;
    public Text tempYOffsetDisplay;

    public Button tempNextButton;
    public CustomWorldGenVolcanicController customWorldGenVolcanic;

    public Toggle volcanicViewToggle;
    public Toggle tempViewToggle;
    public Toggle rainfallViewToggle;
    public GameObject mapPreview;
    public CustomPreViewToolsUIController viewTools;
    public CustomWorldGenRainfallController customWorldGenRainfall;
    /// <summary>
    /// AddListener appends, so each call to this method adds another copy of every delegate; the
    /// volcanic panel's Next button calls it.
    /// </summary>
    public void InitCustomWorldGenTempListeners()
    {
        tempBack.onClick.AddListener(delegate
        {
            // Back reactivates the volcanic controller, hides this one and locks the temperature
            // view toggle again, matching the state before this panel opened.
            customWorldGenVolcanic.gameObject.SetActive(true);

            this.gameObject.SetActive(false);

            tempViewToggle.interactable = false;
            mapGen.drawMode = WorldMapGenerator.DrawMode.VolcanicRegions; //displays the regions instead of the terrain types
            // The elevation and volcanic maps are rebuilt from fresh noise rather than reused, in
            // the same order the size panel uses.
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();

            // Turned on after the redraw, so the volcanic view is the one selected.
            volcanicViewToggle.isOn = true;
        });
        
        //temp preset seed
        tempSeedTextInput.onValueChanged.AddListener(delegate
        {
            // The hash of the text becomes the temperature seed; only the temperature layer is
            // regenerated, so the elevation and volcanic maps keep their seeds.
            mapGen.tempSeed = Mathf.RoundToInt(tempSeedTextInput.text.GetHashCode());
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        //temperature preset option
        //no temperature cycling
        northPolePreset.onValueChanged.AddListener(delegate
        {
            // Preset ids passed to SetTempPreset: 2 north pole, 3 south pole, 4 both poles, 1 by
            // elevation, 0 random. The isOn test skips the event raised when a toggle turns off.
            if (northPolePreset.isOn)
            {
                SetTempPreset(2);
                mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
                mapGen.CreateTemperatureRegionTexture();
                mapGen.DrawPreview();
            }
        });

        southPolePreset.onValueChanged.AddListener(delegate
        {
            if (southPolePreset.isOn)
            {
                SetTempPreset(3);
                mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
                mapGen.CreateTemperatureRegionTexture();
                mapGen.DrawPreview();
            }
        });

        bothPolesPreset.onValueChanged.AddListener(delegate
        {
            if (bothPolesPreset.isOn)
            {
                SetTempPreset(4);
                mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
                mapGen.CreateTemperatureRegionTexture();
                mapGen.DrawPreview();
            }
        });


        //temperature cycles
        elevationTempPreset.onValueChanged.AddListener(delegate
        {
            if (elevationTempPreset.isOn)
            {
                SetTempPreset(1);
                mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
                mapGen.CreateTemperatureRegionTexture();
                mapGen.DrawPreview();
            }
        });

        randomTempPreset.onValueChanged.AddListener(delegate
        {
            if (randomTempPreset.isOn)
            {
                SetTempPreset(0);
                mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
                mapGen.CreateTemperatureRegionTexture();
                mapGen.DrawPreview();
            }
        });

        //temperature noise
        tempScaleSlider.onValueChanged.AddListener(delegate
        {
            // Each noise slider shows its raw value, stores it and regenerates; octaves are the
            // only value changed on the way to the generator.
            tempScaleDisplay.text = tempScaleSlider.value.ToString();
            mapGen.temperatureNoiseScale = tempScaleSlider.value;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        tempOctaveSlider.onValueChanged.AddListener(delegate
        {
            tempOctaveDisplay.text = tempOctaveSlider.value.ToString();
            // Octaves are a whole number, so the slider value is rounded, e.g. 3.6 becomes 4,
            // while the display still shows 3.6.
            mapGen.temperatureOctaves = Mathf.RoundToInt(tempOctaveSlider.value);
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        tempPersistenceSlider.onValueChanged.AddListener(delegate
        {
            tempPersistenceDisplay.text = tempPersistenceSlider.value.ToString();
            mapGen.temperaturePersistence = tempPersistenceSlider.value;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        tempLacunaritySlider.onValueChanged.AddListener(delegate
        {
            tempLacunarityDisplay.text = tempLacunaritySlider.value.ToString();
            mapGen.temperatureLacunarity = tempLacunaritySlider.value;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        tempXOffsetSlider.onValueChanged.AddListener(delegate
        {
            tempXOffsetDisplay.text = tempXOffsetSlider.value.ToString();
            // Each offset slider sets one component of the offset vector and leaves the other axis
            // unchanged.
            mapGen.temperatureOffset.x = tempXOffsetSlider.value;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });

        tempYOffsetSlider.onValueChanged.AddListener(delegate
        {
            tempYOffsetDisplay.text = tempYOffsetSlider.value.ToString();
            mapGen.temperatureOffset.y = tempYOffsetSlider.value;
            mapGen.temperatureNoiseMap = mapGen.GenerateTemperature();
            mapGen.CreateTemperatureRegionTexture();
            mapGen.DrawPreview();
        });


        tempNextButton.onClick.AddListener(delegate
        {
            // The rainfall listeners are registered before this panel builds the precipitation
            // preview.
            this.gameObject.SetActive(false);
            customWorldGenRainfall.gameObject.SetActive(true);
            customWorldGenRainfall.InitCustomWorldGenRainfallListeners();

            rainfallViewToggle.interactable = true;
            mapGen.drawMode = WorldMapGenerator.DrawMode.PrecipZone; //displays the regions instead of the terrain types
            // Shifted elevation is generated before precipitation, and the precipitation texture
            // is made only after both.
            mapGen.shiftedElevationNoiseMap = mapGen.GenerateShiftedElevation();
            mapGen.precipitationNoiseMap = mapGen.GeneratePrecipitation();
            mapGen.CreatePrecipitationRegionTexture();
            mapGen.DrawPreview();

            rainfallViewToggle.isOn = true;
        });
    }

    public void SetTempPreset(int preset)
    {
        // Any id other than 1 to 4, including 0 and negative values, selects Random.
        switch (preset)
        {
            case 1:
                mapGen.tempPreset = WorldMapGenerator.TempPreset.ByElevation;
                break;
            case 2:
                mapGen.tempPreset = WorldMapGenerator.TempPreset.NorthPole;
                break;
            case 3:
                mapGen.tempPreset = WorldMapGenerator.TempPreset.SouthPole;
                break;
            case 4:
                mapGen.tempPreset = WorldMapGenerator.TempPreset.BothPoles;
                break;
            default:
                mapGen.tempPreset = WorldMapGenerator.TempPreset.Random;
                break;
        }
    }
}
