/*
 * Runs the first screen of world creation. On Start it shows the start panel and wires the name
 * field and the simple, custom, exit, cancel and finalize buttons. Choosing a path hides the start
 * panel and opens either the simple generation panel or the custom generator. If no name was
 * typed, the world gets a default one. Finalize serializes the World held by WorldController into
 * a binary file named after the world under the persistent data path, then loads the MainMenu
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Controla as operações iniciais da criação do mundo, antes do menu de preview e antes
/// dos view tools.
/// </summary>
public class WorldGenUIMainController : MonoBehaviour
{
    public WorldMapGenerator mapGen;

    /// <summary>
    /// Holds the World object that SaveWorld writes out.
    /// </summary>
    public WorldController worldController;
    public WorldMapFeaturesController worldMapFeatureController;
    public MagicEnergyController meController;
    public WaterFeatureController wfController;
    public GeologicFeatureController gfController;
    public FactionController fController;
    public ConstructionController mmController;
    public FloraFeatureController vfController;


    public GameObject worldGenStartPanel;
    public InputField worldNameField;

    public Button simpleWorldGenButton;
    public Button customWorldGenButton;
    public Button exitWorldGenButton;

    public SimpleWorldGenController simpleWorldGenPanel;
    
    public GameObject customGenContainer;
    public CustomWorldGenInstructionsController customWorldGenInstructions;

    public GameObject generationFinalizationPanel;
    public Button cancelButton;
    public Button finalizeButton;
    public Text worldNameBanner;
    public GameObject mapPreview;

    // Start is called before the first frame update
    void Start()
    {
        // Start is the only caller here, so listeners are wired once per scene load.
        StartWorldGen();
    }

    /// <summary>
    /// Inicializa os botoes e os InputField
    /// </summary>
    public void InitListeners() {
        // Every keystroke updates both the banner and the generator's name.
        worldNameField.onValueChanged.AddListener((string val) =>
        {
            SetWorldName(worldNameField.text);
        });

        simpleWorldGenButton.onClick.AddListener(() => {
            GoToSimpleWorldGen();
        });

        customWorldGenButton.onClick.AddListener(() => {
            GoToCustomWorldGen();
        });

        exitWorldGenButton.onClick.AddListener(() => {
            ReturnToMainMenu();
        });

        cancelButton.onClick.AddListener(() => {
            ReturnToMainMenu();
        });

        finalizeButton.onClick.AddListener(() => {
            // SaveWorld itself ends by loading MainMenu, so the following call runs after the
            // scene load is already requested.
            SaveWorld();
            ReturnToMainMenu();
        });

    }

    /// <summary>
    /// Inicializa o menu da criação do mundo
    /// </summary>
    public void StartWorldGen() 
    {
        worldGenStartPanel.SetActive(true);
        InitListeners();
    }

    /// <summary>
    /// Prepara o UI para "Simple World Generation"
    /// </summary>
    public void GoToSimpleWorldGen() 
    {
        worldGenStartPanel.SetActive(false);
        simpleWorldGenPanel.gameObject.SetActive(true);
        simpleWorldGenPanel.InitSimpleWorldGen();

        // The default name goes to the banner and generator, but the input field stays empty.
        if (worldNameField.text.Length == 0)
        {
            SetWorldName("The Nameless Land");
        }
        worldNameBanner.gameObject.SetActive(true);
    }

    /// <summary>
    /// Prepara o UI para "Advanced World Generator"
    /// </summary>
    public void GoToCustomWorldGen() 
    {
        worldGenStartPanel.SetActive(false);
        // Explicitly hides the simple panel so only one generation path is visible.
        simpleWorldGenPanel.gameObject.SetActive(false);
        customGenContainer.SetActive(true);

        if (worldNameField.text.Length == 0)
        {
            SetWorldName("The Nameless Land");
        }

        customWorldGenInstructions.gameObject.SetActive(true);
        customWorldGenInstructions.InitCustomGenInstructionsListeners();

        // Same presets as the simple path's defaults, with a faction count of 4 added.
        mapGen.oceanPreset = WorldMapGenerator.OceanPreset.Random;
        mapGen.volcanicPreset = WorldMapGenerator.VolcanicPreset.RareVolcanicActivity;
        mapGen.tempPreset = WorldMapGenerator.TempPreset.BothPoles;
        mapGen.precipPreset = WorldMapGenerator.PrecipPreset.Normal;
        mapGen.magicPreset = WorldMapGenerator.MagicPreset.Random;

        mapGen.factionCount = 4;
    }

    public void ReturnToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Guarda o nome do mundo
    /// </summary>
    /// <param name="worldName"></param>
    public void SetWorldName(string worldName) 
    {
        worldNameBanner.text = worldName;
        mapGen.worldName = worldName;
    }

    /// <summary>
    /// Guarda o mundo no computador.
    /// </summary>
    public void SaveWorld()
    {
        // BinaryFormatter needs Save and everything reachable from the World to be marked
        // serializable.
        Save save = new Save();
        save.world = worldController.World;


        BinaryFormatter bf = new BinaryFormatter();
        // The file name comes from World.WorldName, not the input field; for example, the default
        // name gives "The Nameless Land.save". File.Create replaces an existing file of that name.
        FileStream file = File.Create(Application.persistentDataPath + "/" + worldController.World.WorldName + ".save");
        bf.Serialize(file, save);
        file.Close();

        Debug.Log("Game Saved");

        ReturnToMainMenu();
    }
}
