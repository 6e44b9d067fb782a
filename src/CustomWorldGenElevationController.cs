/*
 * Drives the elevation step of custom world generation: after InitCustomWorldGenElevationListeners
 * runs, each change to the seed text, an ocean preset or a noise slider writes the new setting
 * into the shared WorldMapGenerator and rebuilds the elevation and volcanic noise maps, their
 * region textures and the preview. Every listener repeats the same rebuild sequence, so a new
 * setting added here needs the whole sequence to reach the preview. The back button returns to the
 * size step, and the next button hands over to the volcanic step, whose listeners are set up at
 * that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomWorldGenElevationController : MonoBehaviour
{

    //EDITOR REFERENCES

    public WorldMapGenerator mapGen;

    public GameObject elevationPanel;

    /// <summary>
    /// These widgets are assigned in the editor, and the init method dereferences each one, so
    /// every field must be set before it runs.
    /// </summary>
    public Button elevationBack;
    public InputField elevationSeedTextInput;
    /// <summary>
    /// Nine preset toggles; each listener maps its toggle to one number for SetOceanPreset.
    /// </summary>
    public Toggle eastOceanPreset;
    public Toggle westOceanPreset;
    public Toggle northOceanPreset;
    public Toggle southOceanPreset;
    public Toggle ewOceanPreset;
    public Toggle nsOceanPreset;
    public Toggle islandPreset;
    public Toggle centralOceanPreset;
    public Toggle randomOceanPreset;
    /// <summary>
    /// Each slider is paired with the Text that echoes its raw value.
    /// </summary>
    public Slider elevationScaleSlider;
    public Text elevationScaleDisplay;
    public Slider elevationOctaveSlider;
    public Text elevationOctaveDisplay;
    public Slider elevationPersistenceSlider;
    public Text elevationPersistenceDisplay;
    public Slider elevationLacunaritySlider;
    public Text elevationLacunarityDisplay;
    public Slider elevationXOffsetSlider;
    public Text elevationXOffsetDisplay;
    public Slider elevationYOffsetSlider;
    public Text elevationYOffsetDisplay;
    public Button elevationNextButton;

    /// <summary>
    /// Panels for the neighbouring steps: the back button reactivates the size step, and the next
    /// button activates the volcanic step.
    /// </summary>
    public CustomWorldGenSizeController customWorldGenSize;

    /// <summary>
    /// The next button makes the volcanic toggle interactable and switches it on.
    /// </summary>
    public Toggle elevationViewToggle;
    public Toggle volcanicViewToggle;

    public GameObject mapPreview;

    public CustomPreViewToolsUIController viewTools;
    public CustomWorldGenVolcanicController customWorldGenVolcanic;

    //PUBLIC METHODS

    public void InitCustomWorldGenElevationListeners()
    {
        // Going back hides this panel, the map preview and the preview tools together, so none of
        // them stays on screen over the size step.
        elevationBack.onClick.AddListener(() =>
        {
            customWorldGenSize.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
            mapPreview.SetActive(false);
            viewTools.gameObject.SetActive(false);
        });

        // The seed is taken from the hash code of the whole text and recomputed on every edit, so
        // each keystroke triggers a full rebuild of both maps.
        elevationSeedTextInput.onValueChanged.AddListener((a) =>
        {
            // Mathf.RoundToInt takes a float, so the int hash is widened to float and then rounded
            // back to an int.
            mapGen.elevationSeed = Mathf.RoundToInt(elevationSeedTextInput.text.GetHashCode());
            // Order of the rebuild: both noise maps are regenerated and stored first, then
            // AdjustElevationMap runs, then the two region textures are created, and DrawPreview
            // comes last, after the textures have been recreated.
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        // Preset listeners act only when their toggle turns on. An off event is ignored, so
        // turning a preset off neither changes oceanPreset nor rebuilds anything.
        northOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (northOceanPreset.isOn)
            {
                // The preset is written to mapGen before the maps are regenerated, using the
                // numbering decoded in SetOceanPreset.
                SetOceanPreset(1);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        eastOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (eastOceanPreset.isOn)
            {
                SetOceanPreset(2);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        southOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (southOceanPreset.isOn)
            {
                SetOceanPreset(3);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        westOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (westOceanPreset.isOn)
            {
                SetOceanPreset(4);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        nsOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (nsOceanPreset.isOn)
            {
                // The numbers do not follow toggle order: north-south is 7, east-west is 8, island
                // is 6 and central is 5. Each number must match its branch in SetOceanPreset.
                SetOceanPreset(7);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        ewOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (ewOceanPreset.isOn)
            {
                SetOceanPreset(8);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        islandPreset.onValueChanged.AddListener((a) =>
        {
            if (islandPreset.isOn)
            {
                SetOceanPreset(6);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        centralOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (centralOceanPreset.isOn)
            {
                SetOceanPreset(5);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        randomOceanPreset.onValueChanged.AddListener((a) =>
        {
            if (randomOceanPreset.isOn)
            {
                // 0 lies outside 1 to 8, so SetOceanPreset falls into its first branch and stores
                // OceanPreset.Random.
                SetOceanPreset(0);
                mapGen.elevationNoiseMap = mapGen.GenerateElevation();
                mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
                mapGen.AdjustElevationMap();
                mapGen.CreateElevationRegionTexture();
                mapGen.CreateVolcanicRegionTexture();
                mapGen.DrawPreview();
            }
        });

        elevationScaleSlider.onValueChanged.AddListener((a) =>
        {
            // The display shows the slider value as it is, before any rounding that a generator
            // setting may apply.
            elevationScaleDisplay.text = elevationScaleSlider.value.ToString();
            mapGen.elevationNoiseScale = elevationScaleSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationOctaveSlider.onValueChanged.AddListener((a) =>
        {
            elevationOctaveDisplay.text = elevationOctaveSlider.value.ToString();
            // Octaves are an int, so the value is rounded. 3.5 becomes 4, but 2.5 becomes 2
            // because Mathf.RoundToInt rounds halves to the even number. The Text above still
            // shows the unrounded value.
            mapGen.elevationOctaves = Mathf.RoundToInt(elevationOctaveSlider.value);
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationPersistenceSlider.onValueChanged.AddListener((a) =>
        {
            elevationPersistenceDisplay.text = elevationPersistenceSlider.value.ToString();
            mapGen.elevationPersistence = elevationPersistenceSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationLacunaritySlider.onValueChanged.AddListener((a) =>
        {
            elevationLacunarityDisplay.text = elevationLacunaritySlider.value.ToString();
            mapGen.elevationLacunarity = elevationLacunaritySlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationXOffsetSlider.onValueChanged.AddListener((a) =>
        {
            elevationXOffsetDisplay.text = elevationXOffsetSlider.value.ToString();
            // Only the x component of elevationOffset changes; y keeps the value last set by the Y
            // slider below.
            mapGen.elevationOffset.x = elevationXOffsetSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationYOffsetSlider.onValueChanged.AddListener((a) =>
        {
            elevationYOffsetDisplay.text = elevationYOffsetSlider.value.ToString();
            mapGen.elevationOffset.y = elevationYOffsetSlider.value;
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();
        });

        elevationNextButton.onClick.AddListener(() =>
        {
            // InitCustomWorldGenVolcanicListeners is called here, when the volcanic step is
            // entered, and not at startup.
            this.gameObject.SetActive(false);
            customWorldGenVolcanic.gameObject.SetActive(true);
            customWorldGenVolcanic.InitCustomWorldGenVolcanicListeners();

            // The volcanic view is unlocked only from this step. drawMode is set to
            // VolcanicRegions before DrawPreview, so the preview switches to the volcanic view.
            volcanicViewToggle.interactable = true;
            mapGen.drawMode = WorldMapGenerator.DrawMode.VolcanicRegions;
            mapGen.GenerateVolcanicActivity();
            mapGen.DrawPreview();
            // Setting isOn last raises the toggle's onValueChanged listeners if the value changes,
            // so any view listener on it runs after this preview has already been drawn.
            volcanicViewToggle.isOn = true;
        });
    }

    /// <summary>
    /// Numbers outside 1 to 8, such as 0, -1 or 9, all give Random; the first branch catches every
    /// one of them before the other branches are tested. Only oceanPreset is written and nothing is
    /// regenerated, so callers run the rebuild themselves, as each preset listener does.
    /// </summary>
    public void SetOceanPreset(int preset)
    {
        if (preset < 1 || preset > 8) //random
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.Random;
        }
        else if (preset == 1) //north side
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.NorthernOcean;
        }
        else if (preset == 2) //east side
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.EasternOcean;
        }
        else if (preset == 3) //south side
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.SouthernOcean;
        }
        else if (preset == 4) //west side
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.WesternOcean;
        }
        else if (preset == 5) //central
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.CentralOcean;
        }
        else if (preset == 6) //island
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.Island;
        }
        else if (preset == 7) //north+south
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.NorthSouthOcean;
        }
        else if (preset == 8) //east+west 
        {
            mapGen.oceanPreset = WorldMapGenerator.OceanPreset.EastWestOcean;
        }
    }
}
