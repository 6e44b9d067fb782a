/*
 * After full generation, this wires five view toggles so that each shows or hides scene objects
 * holding a feature layer. The layers are magic, water features, geologic features, flora and
 * factions. Each listener reads isOn from its toggle and passes it to SetActive, so the object's
 * active state always mirrors the toggle. The faction toggle switches two objects together.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controla os View Tools da Geração Simples depois da geração estar concluída.
/// </summary>
public class SimpleGenViewToolsUIController : MonoBehaviour
{
    public WorldMapGenerator mapGen;

    /// <summary>
    /// Scene objects switched by the toggles; meController follows magic, wfController water,
    /// gfController geologic, vfController flora, and fController with cController follows faction.
    /// </summary>
    public GameObject meController;
    public GameObject wfController;
    public GameObject gfController;
    public GameObject vfController;
    public GameObject fController;
    public GameObject cController;


    public GameObject viewToolsPanel;
    /// <summary>
    /// Elevation, volcanism, temperature, rainfall and biome toggles get no listener from this
    /// class.
    /// </summary>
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

    /// <summary>
    /// Inicializa os View Tools da Geração Simples depois da geração estar concluída.
    /// </summary>
    public void InitViewTools()
    {

        // Each handler branches on the toggle's own isOn rather than on the passed value, which
        // here is the same state.
        magicViewToggle.onValueChanged.AddListener((val) =>
        {
            if (magicViewToggle.isOn)
            {
                meController.SetActive(true);
            }
            else
            {
                meController.SetActive(false);
            }
        });

        waterFeaturesViewToggle.onValueChanged.AddListener((val) =>
        {
            if (waterFeaturesViewToggle.isOn)
            {
                wfController.SetActive(true);
            }
            else
            {
                wfController.SetActive(false);
            }
        });

        geologicViewToggle.onValueChanged.AddListener((val) =>
        {
            if (geologicViewToggle.isOn) 
            {
                gfController.SetActive(true);
            }
            else 
            {
                gfController.SetActive(false);
            }
        });

        floraViewToggle.onValueChanged.AddListener((val) =>
        {
            if (floraViewToggle.isOn) 
            {
                vfController.SetActive(true);
            }
            else 
            {
                vfController.SetActive(false);
            }
        });

        // Turns the faction layer and cController on and off as one pair.
        factionViewToggle.onValueChanged.AddListener((val) => 
        {
            if (factionViewToggle.isOn) 
            {
                fController.SetActive(true);
                cController.SetActive(true);
            }
            else 
            {
                fController.SetActive(false);
                cController.SetActive(false);
            }
        });
    }


}
