/*
 * Drives the simple world-generation panel. InitSimpleWorldGen sets default generator presets and
 * wires each control to a setter that writes straight into the shared WorldMapGenerator. Every
 * setter also disables the Generate button, and only SimpleGenerationPreview re-enables it, so
 * after any change the world can't be generated until a preview has run. The Preview button
 * supplies a random seed when the seed field is empty. Generation then builds the world, places
 * features, updates lakes and swaps the preview tools for the post-generation view tools. It ends
 * by hiding this panel and switching on tile tooltips in MouseController.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Controller que trata das operações referentes à "Simple Generation"
/// </summary>
public class SimpleWorldGenController : MonoBehaviour
{

    public WorldMapGenerator mapGen;

    public WorldController worldController;

    public WorldMapFeaturesController worldMapFeatureController;

    public MouseController mouseController;


    public GameObject simpleWorldGenPanel;

    public Button backOutOfSimpleWorldGen;


    public InputField worldSeedTextInput;
    public Toggle worldSizeSmall;
    public Toggle worldSizeMed;
    public Toggle worldSizeLarge;

    public Toggle rainfallDry;
    public Toggle rainfallNorm;
    public Toggle rainfallWet;

    public Toggle polarSouth;
    public Toggle polarBoth;
    public Toggle polarNorth;

    public Slider riverSourceCountSlider;
    public Text riverCountDisplay;

    public Slider factionCountSlider;

    public Button previewSimpleWorldGen;
    public Button generateSimpleWorldGen;

    public SimplePreViewToolsUIController simplePreViewToolsPanel;
    public SimpleGenViewToolsUIController simpleGenViewToolsPanel;

    public GameObject generationFinalizationPanel;
    public GameObject mapPreview;

    /// <summary>
    /// Unseeded, and used only to invent a seed when the field is empty.
    /// </summary>
    System.Random rng = new System.Random();
    /// <summary>
    /// Inicializa a geração simples e inicializa os botoes
    /// </summary>
    public void InitSimpleWorldGen()
    {
        // Size, noise scale, seed and river count are not set here; they change only when their
        // controls fire.
        mapGen.oceanPreset = WorldMapGenerator.OceanPreset.Random;
        mapGen.volcanicPreset = WorldMapGenerator.VolcanicPreset.RareVolcanicActivity;
        mapGen.tempPreset = WorldMapGenerator.TempPreset.BothPoles;
        mapGen.precipPreset = WorldMapGenerator.PrecipPreset.Normal;
        mapGen.magicPreset = WorldMapGenerator.MagicPreset.Random;
        
        // Sets BiomeMap as the starting draw mode for the preview.
        mapGen.drawMode = WorldMapGenerator.DrawMode.BiomeMap;
        backOutOfSimpleWorldGen.onClick.AddListener(() =>
        {
            ReturnToMainMenu();
        });

        // Runs on every keystroke, so the seed follows the text as it is typed.
        worldSeedTextInput.onValueChanged.AddListener((string val) =>
        {
            SetWorldSeed(worldSeedTextInput.text);
        });

        // World sizes step 64, 128, 256, with noise scale 12, 24, 36, river slider maximum 64,
        // 200, 400, and ruins 3, 4, 5.
        worldSizeSmall.onValueChanged.AddListener((val) =>
        {
            // Size handlers act only when their toggle turns on.
            if (worldSizeSmall.isOn)
            {
                SetSimpleWorldSize(64, 64);
                SetSimpleNoiseScale(12);
                riverSourceCountSlider.maxValue = 64; 
                mapGen.ruinCount = 3;
            }
        });
        worldSizeMed.onValueChanged.AddListener((val) =>
        {
            if (worldSizeMed.isOn)
            {
                SetSimpleWorldSize(128, 128);
                SetSimpleNoiseScale(24);
                riverSourceCountSlider.maxValue = 200;
                mapGen.ruinCount = 4;
            }
        });
        worldSizeLarge.onValueChanged.AddListener((val) =>
        {
            if (worldSizeLarge.isOn)
            {
                SetSimpleWorldSize(256, 256);
                SetSimpleNoiseScale(36);
                riverSourceCountSlider.maxValue = 400;
                mapGen.ruinCount = 5;
            }
        });

        // These handlers ignore the new value, so a toggle turning off also applies its own
        // preset; whichever change event fires last decides the stored preset.
        rainfallDry.onValueChanged.AddListener((val) =>
        {
            SetRainfallPreset(2);
        });
        rainfallNorm.onValueChanged.AddListener((val) =>
        {
            SetRainfallPreset(1);
        });
        rainfallWet.onValueChanged.AddListener((val) =>
        {
            SetRainfallPreset(3);
        });

        // Codes map 2 to NorthPole, 3 to SouthPole and 4 to BothPoles; code 1 (ByElevation) is not
        // used by any toggle here.
        polarNorth.onValueChanged.AddListener((val) =>
        {
            SetTempPreset(2);
        });
        polarBoth.onValueChanged.AddListener((val) =>
        {
            SetTempPreset(4);
        });
        polarSouth.onValueChanged.AddListener((val) =>
        {
            SetTempPreset(3);
        });

        riverSourceCountSlider.onValueChanged.AddListener((val) =>
        {
            SetRiverCount(riverSourceCountSlider.value);
            // The label shows the slider's float as text, while the generator gets it rounded to
            // an int.
            riverCountDisplay.text = riverSourceCountSlider.value.ToString();
        });
        
        factionCountSlider.onValueChanged.AddListener((val) =>
        {
            SetFactionCount(factionCountSlider.value);
        });

        previewSimpleWorldGen.onClick.AddListener(() =>
        {
            if (worldSeedTextInput.text.Length == 0)
            {
                // Draws a seed in -100000..99999; writing it into the field also fires the field's
                // own listener with the same string.
                string randomInt = rng.Next(-100000, 100000).ToString();
                SetWorldSeed(randomInt);
                worldSeedTextInput.text = randomInt;
            }
            SimpleGenerationPreview();
        });

        generateSimpleWorldGen.onClick.AddListener(() => {
            SimpleGeneration();
        });
    }

    /// <summary>
    /// Retorna ao menu principal
    /// </summary>
    public void ReturnToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Atribui a seed universal aos seeds do WorldMapGenerator
    /// </summary>
    /// <param name="newSeed"></param>
    public void SetWorldSeed(string newSeed)
    {
        generateSimpleWorldGen.interactable = false;
        // The text is reduced to an int with string.GetHashCode, so the numeric seed is that hash
        // and not the number typed; for example, "42" does not give the seed 42.
        int seed = newSeed.GetHashCode();

        // All eleven generator seeds get the same value, so one text fixes every layer.
        mapGen.worldSeed = seed;
        mapGen.elevationSeed = seed;
        mapGen.volcanicSeed = seed;
        mapGen.tempSeed = seed;
        mapGen.precipSeed = seed;
        mapGen.magicSeed = seed;
        mapGen.riverSeed = seed;
        mapGen.geologicSeed = seed;
        mapGen.floraSeed = seed;
        mapGen.factionSeed = seed;
        mapGen.constructionSeed = seed;
    }

    /// <summary>
    /// Passa o tamanho do mundo selecionado para o WorldMapGenerator
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public void SetSimpleWorldSize(int width, int height)
    {
        generateSimpleWorldGen.interactable = false;
        mapGen.mapWidth = width;
        mapGen.mapHeight = height;
    }

    /// <summary>
    /// Passa o noise scale de acordo com o tamanho do mundo
    /// </summary>
    /// <param name="scale"></param>
    public void SetSimpleNoiseScale(float scale)
    {
        generateSimpleWorldGen.interactable = false;
        // The same scale goes to the elevation, volcanic, temperature, precipitation and magic
        // noise.
        mapGen.elevationNoiseScale = scale;
        mapGen.volcanicNoiseScale = scale;
        mapGen.temperatureNoiseScale = scale;
        mapGen.precipitationNoiseScale = scale;
        mapGen.magicNoiseScale = scale;
    }

    /// <summary>
    /// Passa o tipo de temperatura nos polos para o WorldMapGenerator
    /// </summary>
    /// <param name="preset"></param>
    public void SetTempPreset(int preset)
    {
        generateSimpleWorldGen.interactable = false;

        // Any code outside 1..4 falls through to a random preset.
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

    /// <summary>
    /// Passa o tipo de clima para o WorldMapGenerator
    /// </summary>
    /// <param name="preset"></param>
    public void SetRainfallPreset(int preset)
    {
        generateSimpleWorldGen.interactable = false;
        // Codes map 1 to Normal, 2 to ExtraDry and 3 to ExtraWet; anything else gives Random.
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

    /// <summary>
    /// Passa o numero de rios para o WorldMapGenerator
    /// </summary>
    /// <param name="count"></param>
    public void SetRiverCount(float count)
    {
        generateSimpleWorldGen.interactable = false;
        // Rounds the slider float to the nearest int; for example, 12.6 becomes 13.
        mapGen.riverSourceCount = Mathf.RoundToInt(count);
    }

    /// <summary>
    /// Passa o numero de fações para o WorldMapGenerator
    /// </summary>
    /// <param name="count"></param>
    public void SetFactionCount(float count)
    {
        generateSimpleWorldGen.interactable = false;
        mapGen.factionCount = Mathf.RoundToInt(count);
    }

    /// <summary>
    /// Depois de todas as variáveis serem atribuídas vai iniciar a "Preview Map"
    /// </summary>
    public void SimpleGenerationPreview()
    {
        // Generates the preview first, then shows the preview and its view tools.
        mapGen.GenerateSimpleWorldGenPreview();

        mapPreview.SetActive(true);
        simplePreViewToolsPanel.gameObject.SetActive(true);
        // Called on each preview, adding the preview toggle listeners again every time.
        simplePreViewToolsPanel.InitViewTools();
        // The only place in this class where Generate becomes usable again.
        generateSimpleWorldGen.interactable = true;
    }

    /// <summary>
    /// Gera o mundo
    /// </summary>
    public void SimpleGeneration()
    {

        // Order used: activate and generate the world, activate and generate features, update
        // lakes, swap the view panels, then FinalizeWorld.
        worldController.gameObject.SetActive(true);
        worldController.GenerateWorld();
        worldMapFeatureController.gameObject.SetActive(true);
        worldMapFeatureController.GenerateFeatures();
        worldController.UpdateLakes();

        
        mapPreview.SetActive(false);
        simplePreViewToolsPanel.gameObject.SetActive(false);
        // Post-generation listeners are added before the panel is shown.
        simpleGenViewToolsPanel.InitViewTools();
        simpleGenViewToolsPanel.gameObject.SetActive(true);

        worldController.FinalizeWorld();

        simpleWorldGenPanel.SetActive(false);
        // The finalization panel holds the cancel and finalize buttons wired by
        // WorldGenUIMainController.
        generationFinalizationPanel.SetActive(true);

        // From here on, MouseController runs its per-frame tile cursor and tooltip logic.
        mouseController.enableToolTip(true);
    }
}
