/*
 * Runs the world-size step of a custom world setup. It turns the seed text, six fixed size presets
 * and a custom pair of width and height sliders into settings on the shared WorldMapGenerator. All
 * behavior lives in delegates that InitCustomWorldGenSizeListeners registers, so that method must
 * run before the panel's controls do anything. Map size and ruin count change together: each
 * change derives the ruin count from the size step, from 1 ruin at 16×16 to 6 at 512×512. Next
 * fills in a seed if none was typed, hands control to the elevation panel and builds the first
 * elevation and volcanic preview.
 */
using System;

using UnityEngine.UI;
using UnityEngine;

public class CustomWorldGenSizeController : MonoBehaviour
{
    /// <summary>
    /// Shared generator; every listener here writes its fields directly.
    /// </summary>
    public WorldMapGenerator mapGen;
    public WaterFeatureController wfController;
    public CustomPreViewToolsUIController viewTools;
    public GameObject worldSizePanel;

    //elements in world size panel
    public Button worldSizeBack;
    public InputField customWorldSeedTextInput;
    public Toggle microPreset;
    public Toggle miniPreset;
    public Toggle smallPreset;
    public Toggle medPreset;
    public Toggle largePreset;
    public Toggle hugePreset;
    public Toggle customSizePreset;
    public Slider mapWidthSlider;
    public Slider mapHeightSlider;
    public Button worldSizeNextButton;
    public CustomWorldGenInstructionsController customWorldGenInstructions;
    public CustomWorldGenElevationController customWorldGenElevation;
    public GameObject mapPreview;
    public Toggle elevationViewToggle;


    /// <summary>
    /// Per-layer seed fields; the world seed listener overwrites all ten with the world seed text,
    /// so typing a new world seed replaces any per-layer seed entered before it.
    /// </summary>
    public InputField elevationSeedTextInput;
    public InputField volcanicSeedTextInput;
    public InputField tempSeedTextInput;
    public InputField rainfallSeedTextInput;
    public InputField magicSeedTextInput;
    public InputField riverSeedTextInput;
    public InputField geologicSeedTextInput;
    public InputField floraSeedTextInput;
    public InputField factionSeedTextInput;
    public InputField constructionsSeedTextInput;
    /// <summary>
    /// Its maximum is set only when Next is pressed, from the water source count.
    /// </summary>
    public Slider riverCountSlider;
    public Slider ruinCountSlider;

    /// <summary>
    /// Used only to make a world seed when the seed box is still empty at Next.
    /// </summary>
    System.Random rng = new System.Random();


    /// <summary>
    /// Each control's behavior is attached with AddListener, which appends, so every call to this
    /// method adds another copy of each delegate.
    /// </summary>
    public void InitCustomWorldGenSizeListeners()
    {
        worldSizeBack.onClick.AddListener(delegate
        {
            // Back hides only the size panel and reopens the instructions panel; generator
            // settings made here are left as they are.
            worldSizePanel.SetActive(false);
            customWorldGenInstructions.gameObject.SetActive(true);
        });

        //changes world seed
        customWorldSeedTextInput.onValueChanged.AddListener(delegate //changes the world seed
        {
            // SetWorldSeed hashes once and writes that hash into all eleven generator seeds; the
            // text is then mirrored into the ten layer fields, and assigning InputField.text
            // raises each field's own onValueChanged, so any layer listener already registered
            // reseeds its layer from the same text.
            SetWorldSeed(this.customWorldSeedTextInput.text);//converts the string into an integer for the seed and applies it
            elevationSeedTextInput.text = customWorldSeedTextInput.text;
            volcanicSeedTextInput.text = customWorldSeedTextInput.text;
            tempSeedTextInput.text = customWorldSeedTextInput.text;
            rainfallSeedTextInput.text = customWorldSeedTextInput.text;
            magicSeedTextInput.text = customWorldSeedTextInput.text;
            riverSeedTextInput.text = customWorldSeedTextInput.text;
            geologicSeedTextInput.text = customWorldSeedTextInput.text;
            floraSeedTextInput.text = customWorldSeedTextInput.text;
            factionSeedTextInput.text = customWorldSeedTextInput.text;
            constructionsSeedTextInput.text = customWorldSeedTextInput.text;
        });


        //world size presets
        microPreset.onValueChanged.AddListener(delegate
        {
            // onValueChanged also fires when the toggle turns off, so each preset acts only on the
            // event that turns it on.
            if (microPreset.isOn)
            {
                // Presets double the side per step: 16, 32, 64, 128, 256, 512 for steps 1 to 6,
                // with the ruin count equal to the step number; the sliders below use the same
                // table.
                mapGen.mapWidth = 16;
                mapGen.mapHeight = 16;
                mapGen.ruinCount = 1;
                ruinCountSlider.value = 1;
                ruinCountSlider.maxValue = 6;
            }
        });
        miniPreset.onValueChanged.AddListener(delegate
        {
            if (miniPreset.isOn)
            {
                mapGen.mapWidth = 32;
                mapGen.mapHeight = 32;
                mapGen.ruinCount = 2;
                ruinCountSlider.value = 2;
                ruinCountSlider.maxValue = 6;
            }
        });
        smallPreset.onValueChanged.AddListener(delegate
        {
            if (smallPreset.isOn)
            {
                mapGen.mapWidth = 64;
                mapGen.mapHeight = 64;
                mapGen.ruinCount = 3;
                ruinCountSlider.value = 3;
                ruinCountSlider.maxValue = 6;
            }
        });
        medPreset.onValueChanged.AddListener(delegate
        {
            if (medPreset.isOn)
            {
                mapGen.mapWidth = 128;
                mapGen.mapHeight = 128;
                mapGen.ruinCount = 4;
                ruinCountSlider.value = 4;
                ruinCountSlider.maxValue = 6;
            }
        });
        largePreset.onValueChanged.AddListener(delegate
        {
            if (largePreset.isOn)
            {
                mapGen.mapWidth = 256;
                mapGen.mapHeight = 256;
                mapGen.ruinCount = 5;
                ruinCountSlider.value = 5;
                ruinCountSlider.maxValue = 6;
            }
        });
        hugePreset.onValueChanged.AddListener(delegate
        {
            if (hugePreset.isOn)
            {
                mapGen.mapWidth = 512;
                mapGen.mapHeight = 512;
                mapGen.ruinCount = 6;
                ruinCountSlider.value = 6;
                ruinCountSlider.maxValue = 6;
            }
        });

        // Unlike the fixed presets, this one hands the size to the two sliders and enables them.
        // The sliders restart at step 1, which is 16, so the map starts at that size even when
        // the sliders already stand there. Turning it off only locks the sliders again.
        customSizePreset.onValueChanged.AddListener(delegate
        {
            if (customSizePreset.isOn)
            {
                SetMapWidth(16);
                SetMapHeight(16);

                mapWidthSlider.interactable = true;
                mapHeightSlider.interactable = true;

                mapWidthSlider.value = 1;
                mapHeightSlider.value = 1;

                // Slider values are floats, so this is the mean of the two steps rounded up: both
                // at 1 gives 1.
                int ruineMaxCount = Mathf.CeilToInt((mapHeightSlider.value + mapWidthSlider.value)/2);

                mapGen.ruinCount = ruineMaxCount;
                ruinCountSlider.value = ruineMaxCount;
                ruinCountSlider.maxValue = 6;
            }
            else
            {
                mapWidthSlider.interactable = false;
                mapHeightSlider.interactable = false;
            }
        });

        mapWidthSlider.onValueChanged.AddListener(delegate
        {
            // Maps slider step n to a side of 16·2^(n−1), e.g. step 4 gives 128; a rounded value
            // outside 1 to 6 falls back to 64.
            switch (Mathf.RoundToInt(mapWidthSlider.value))
            {
                case 1:
                    SetMapWidth(16);
                    break;
                case 2:
                    SetMapWidth(32);
                    break;
                case 3:
                    SetMapWidth(64);
                    break;
                case 4:
                    SetMapWidth(128);
                    break;
                case 5:
                    SetMapWidth(256);
                    break;
                case 6:
                    SetMapWidth(512);
                    break;
                default:
                    SetMapWidth(64);
                    break;
            }

            // Ruin count follows the mean of both steps, rounded up: width step 6 and height step
            // 1 give 3.5, so 4 ruins.
            int ruineMaxCount = Mathf.CeilToInt((mapHeightSlider.value + mapWidthSlider.value) / 2);

            mapGen.ruinCount = ruineMaxCount;
            ruinCountSlider.value = ruineMaxCount;
            ruinCountSlider.maxValue = 6;
        });

        mapHeightSlider.onValueChanged.AddListener(delegate
        {
            // Same table as the width slider, but only the height is set.
            switch (Mathf.RoundToInt(mapHeightSlider.value))
            {
                case 1:
                    SetMapHeight(16);
                    break;
                case 2:
                    SetMapHeight(32);
                    break;
                case 3:
                    SetMapHeight(64);
                    break;
                case 4:
                    SetMapHeight(128);
                    break;
                case 5:
                    SetMapHeight(256);
                    break;
                case 6:
                    SetMapHeight(512);
                    break;
                default:
                    SetMapHeight(64);
                    break;
            }

            // Recomputed from both sliders, so moving height alone can change the count, e.g.
            // steps 2 and 2 give 2 ruins, steps 2 and 3 give 3.
            int ruineMaxCount = Mathf.CeilToInt((mapHeightSlider.value + mapWidthSlider.value) / 2);

            mapGen.ruinCount = ruineMaxCount;
            ruinCountSlider.value = ruineMaxCount;
            ruinCountSlider.maxValue = 6;
        });

        worldSizeNextButton.onClick.AddListener(delegate
        {
            //assigns a world seed if one hasn't been inputed
            if (customWorldSeedTextInput.text.Length == 0)
            {
                // Random.Next excludes its upper bound, so the seed text lies between -100000 and
                // 99999.
                string worldSeed = rng.Next(-100000,100000).ToString();
                SetWorldSeed(worldSeed);

                // Writing the text raises the seed field's listener, which hashes it again and
                // copies it into all ten layer seed fields.
                customWorldSeedTextInput.text = worldSeed;
            }


            // The panels switch first, and the elevation listeners are registered before any
            // preview is drawn.
            this.gameObject.SetActive(false);
            customWorldGenElevation.gameObject.SetActive(true);
            customWorldGenElevation.InitCustomWorldGenElevationListeners();

            mapPreview.SetActive(true);
            viewTools.gameObject.SetActive(true);
            viewTools.InitViewTools();
            elevationViewToggle.interactable = true;

            // Both noise maps are generated before AdjustElevationMap runs, and the region
            // textures are made only after it; the volcanic and temperature panels rebuild this
            // preview in the same order.
            mapGen.drawMode = WorldMapGenerator.DrawMode.RegionMap; //displays the regions instead of the terrain types
            mapGen.InstantiateMaps();
            mapGen.elevationNoiseMap = mapGen.GenerateElevation();
            mapGen.volcanicNoiseMap = mapGen.GenerateVolcanicActivity();
            mapGen.AdjustElevationMap();
            mapGen.CreateElevationRegionTexture();
            mapGen.CreateVolcanicRegionTexture();
            mapGen.DrawPreview();

            elevationViewToggle.isOn = true;


            //sets the seed and creates the river map
            wfController.SeedWaterFeatureController(mapGen.riverSeed);

            //sets the max number of rivers as a function of the max number of water sources
            riverCountSlider.maxValue = Mathf.RoundToInt(wfController.ComputeWaterSourceCount() * 0.8f);
        });
    }

    //Converts a string into an integer for the seed (visible in the worldGenScene)
    public void SetWorldSeed(string newSeed) 
    {
        // string.GetHashCode maps the text to an int, so different texts can produce the same
        // seed.
        int hash = newSeed.GetHashCode();

        //sets the seeds in mapGen
        mapGen.worldSeed = hash;
        // One hash feeds all eleven seeds, so every layer starts from the world seed until a later
        // panel replaces its own seed.
        mapGen.elevationSeed = hash;
        mapGen.volcanicSeed = hash;
        mapGen.tempSeed = hash;
        mapGen.precipSeed = hash;
        mapGen.magicSeed = hash;
        mapGen.riverSeed = hash;
        mapGen.geologicSeed = hash;
        mapGen.floraSeed = hash;
        mapGen.factionSeed = hash;
        mapGen.constructionSeed = hash;
    } 

    /// <summary>
    /// Sets only the width; callers update the ruin count themselves.
    /// </summary>
    public void SetMapWidth(int width)
    {
        mapGen.mapWidth = width;
    }

    public void SetMapHeight(int height)
    {
        mapGen.mapHeight = height;
    }
}
