/*
 * Before the full world exists, this wires six toggles to redraw the preview map with another
 * layer. Switching a toggle on sets the generator's drawMode to the matching layer and calls
 * DrawPreview. Turning a toggle off does nothing, so the preview keeps the last chosen layer until
 * another toggle is switched on.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controla os View Tools da Geração Simples antes da geração estar concluída.
/// </summary>
public class SimplePreViewToolsUIController : MonoBehaviour
{
    /// <summary>
    /// Each handler assigns drawMode first and only then calls DrawPreview on this generator.
    /// </summary>
    public WorldMapGenerator mapGen;

    public GameObject viewToolsPanel;
    public Toggle elevationViewToggle;
    public Toggle volcanismViewToggle;
    public Toggle tempViewToggle;
    public Toggle rainfallViewToggle;
    /// <summary>
    /// Water feature, geologic, flora and faction toggles are not wired here.
    /// </summary>
    public Toggle waterFeaturesViewToggle;
    public Toggle biomesViewToggle;
    public Toggle geologicViewToggle;
    public Toggle floraViewToggle;
    public Toggle magicViewToggle;
    public Toggle factionViewToggle;


    /// <summary>
    /// Inicializa os View Tools da Geração Simples antes da geração estar concluída.
    /// </summary>
    public void InitViewTools()
    {

        // Elevation maps to the RegionMap draw mode.
        elevationViewToggle.onValueChanged.AddListener((val) =>
        {
            if (elevationViewToggle.isOn) 
            {
                mapGen.drawMode = WorldMapGenerator.DrawMode.RegionMap;
                mapGen.DrawPreview();
            }
        });

        volcanismViewToggle.onValueChanged.AddListener((val) =>
        {

            if (volcanismViewToggle.isOn)
            {
                mapGen.drawMode = WorldMapGenerator.DrawMode.VolcanicRegions;
                mapGen.DrawPreview();
            }
        });

        tempViewToggle.onValueChanged.AddListener((val) =>
        {

            if (tempViewToggle.isOn)
            {
                // Temperature maps to ClimateZones.
                mapGen.drawMode = WorldMapGenerator.DrawMode.ClimateZones;
                mapGen.DrawPreview();
            }
        });

        rainfallViewToggle.onValueChanged.AddListener((val) =>
        {

            if (rainfallViewToggle.isOn)
            {
                // Rainfall maps to PrecipZone.
                mapGen.drawMode = WorldMapGenerator.DrawMode.PrecipZone;
                mapGen.DrawPreview();
            }
        });

        magicViewToggle.onValueChanged.AddListener((val) =>
        {

            if (magicViewToggle.isOn)
            {
                mapGen.drawMode = WorldMapGenerator.DrawMode.MagicZones;
                mapGen.DrawPreview();
            }
        });

        biomesViewToggle.onValueChanged.AddListener((val) =>
        {

            if (biomesViewToggle.isOn)
            {
                mapGen.drawMode = WorldMapGenerator.DrawMode.BiomeMap;
                mapGen.DrawPreview();
            }
        });
    }


}
