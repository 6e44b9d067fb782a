/*
 * Switches the map preview's draw mode from the view toggles: after InitViewTools, turning the
 * elevation, volcanism, temperature, rainfall, magic or biome toggle on stores the matching
 * WorldMapGenerator.DrawMode and redraws the preview. Turning one of those toggles off does
 * nothing, so the mode stays at the last one chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomPreViewToolsUIController : MonoBehaviour
{

    //EDITOR REFERENCES

    public WorldMapGenerator mapGen;

    public GameObject viewToolsPanel;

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

    public void InitViewTools()
    {
        // The isOn check stops a toggle that is being switched off from redrawing, so each mode
        // change draws the preview once, from the toggle that chose it.
        elevationViewToggle.onValueChanged.AddListener((a) =>
        {
            // The mode is stored before DrawPreview is called, so the redraw runs with the new
            // mode already in place.
            if (elevationViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.RegionMap; mapGen.DrawPreview(); }
        });

        volcanismViewToggle.onValueChanged.AddListener((a) =>
        {
            if (volcanismViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.VolcanicRegions; mapGen.DrawPreview(); }
        });

        tempViewToggle.onValueChanged.AddListener((a) =>
        {
            if (tempViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.ClimateZones; mapGen.DrawPreview(); }
        });

        rainfallViewToggle.onValueChanged.AddListener((a) =>
        {
            if (rainfallViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.PrecipZone; mapGen.DrawPreview(); }
        });

        magicViewToggle.onValueChanged.AddListener((a) =>
        {
            if (magicViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.MagicZones; mapGen.DrawPreview(); }
        });

        biomesViewToggle.onValueChanged.AddListener((a) =>
        {
            if (biomesViewToggle.isOn) { mapGen.drawMode = WorldMapGenerator.DrawMode.BiomeMap; mapGen.DrawPreview(); }
        });

        rainfallViewToggle.onValueChanged.AddListener((a) =>
        {
            return;
        });

        geologicViewToggle.onValueChanged.AddListener((a) =>
        {
            return;
        });

        floraViewToggle.onValueChanged.AddListener((a) =>
        {
            return;
        });

        factionViewToggle.onValueChanged.AddListener((a) =>
        {
            return;
        });
    }
}
