/*
 * Turns one world cell's normalized samples (elevation, volcanic activity, temperature,
 * precipitation and magic energy, each expected in 0 to 1) into discrete classes, physical units
 * and a biome label. The constructor runs a translator on each raw value, then calls
 * DetermineBiome, which combines the height, temperature and precipitation classes into a biome
 * name and a TileBiome value, so those three translators must run first. Each translator is an
 * ascending chain of inclusive upper bounds ending at 1.0, so negative input lands in the lowest
 * band, while input above 1.0 or NaN matches no branch and leaves the earlier values in place. The
 * tile also holds its grid position, a reference to its World, and feature, flora and construction
 * lists that other code fills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0414

/// <summary>
/// Warning 0414, disabled above, is the compiler's notice for a private field that is assigned but
/// never read.
/// </summary>
[System.Serializable]
public class WorldTile {

    #region TileProperties
    private string biome;
    /// <summary>
    /// DetermineBiome assigns this on every path, so this default is always replaced during
    /// construction; the other class fields below keep their defaults only when their input is
    /// above 1.0 or NaN.
    /// </summary>
    TileBiome biomeClass = TileBiome.OpenOcean;
    TileElevation heightClass = TileElevation.OpenOcean;
    TilePrecip precipClass = TilePrecip.Saturated;
    TileTemp tempClass = TileTemp.Temperate;
    TileEnergy magicClass = TileEnergy.Normal;
    TileVolcanism volcanicClass = TileVolcanism.Normal;
    /// <summary>
    /// Metres measured from the 0.4 elevation threshold, so the value is negative for sea tiles and
    /// positive on land; only TranslateElevation sets it.
    /// </summary>
    private float elevationInMeters;
    private float temperatureInCelcius;
    private float rainfallInCM;
    private string energyDescription;
    /// <summary>
    /// Raw 0-to-1 volcanic input kept as given, unlike elevation, temperature, rainfall and magic,
    /// which are stored only in derived form.
    /// </summary>
    private float volcanicActivity;
    /// <summary>
    /// RGBA components as four floats; the constructor fills in white.
    /// </summary>
    private float[] biomeColor;
    /// <summary>
    /// Not assigned anywhere in this class, so it stays null until other code sets it; the same
    /// holds for the sprite path below.
    /// </summary>
    private float[] featureColor;
    private string biomeSpritePath;
    #endregion

    #region TileLocationInfo
    private World world = null; //this tile belongs to
    private int xCoord; //x-coord of this tile in world
    private int yCoord; //y-coord of this tile in world
    #endregion

    #region TileFeatures
    /// <summary>
    /// The constructor does not set this field or faction and settlement, so they stay null until
    /// assigned elsewhere; the four lists are created empty instead.
    /// </summary>
    MagicEnergyTile magicFeatures;
    List<WaterFeatureTile> waterFeatures;
    List<GeologicFeatureTile> geologicFeatures;
	List<FloraFeatureTile> flora;
    Faction faction;
    Settlement settlement;
    List<ConstructionTile> constructions;
    #endregion

    #region TileStringProperties
    public string Biome {
        get {return biome; }
        set { biome = value; }
    }

    public WorldTile.TileBiome BiomeClass 
    {
        get { return biomeClass; }
        set { biomeClass = value; }
    }

    public WorldTile.TileElevation HeightClass
    {
        get { return heightClass; }
        set { heightClass = value; }
    }

    public WorldTile.TileVolcanism VolcanicClass
    {
        get { return volcanicClass; }
        set { volcanicClass = value; }
    }

    public WorldTile.TileTemp TempClass
    {
        get { return tempClass; }
        set { tempClass = value; }
    }

    public WorldTile.TilePrecip PrecipClass
    {
        get { return precipClass; }
        set { precipClass = value; }
    }

    public WorldTile.TileEnergy MagicClass
    {
        get { return magicClass; }
        set { magicClass = value;}
    }

    public float ElevationInMeters
    {
        get { return elevationInMeters; }
        set { elevationInMeters = value; }
    }

    public float TemperatureInCelcius
    {
        get { return temperatureInCelcius; }
        set { temperatureInCelcius = value; }
    }

    public float RainfallInCM
    {
        get { return rainfallInCM; }
        set { rainfallInCM = value; }
    }

    public string EnergyDescription
    {
        get { return energyDescription; }
        set { energyDescription = value; }
    }

    public float VolcanicActivity
    {
        get { return volcanicActivity; }
        set { volcanicActivity = value; }
    }

    /// <summary>
    /// Returns the stored array itself, so writing to its elements changes the tile's colour
    /// without going through the setter.
    /// </summary>
    public float[] BiomeColor
    {
        get { return biomeColor; }
        set { biomeColor = value; }
    }

    public float[] FeatureColor
    {
        get { return featureColor; }
        set { featureColor = value; }
    }
    public string BiomeSpritePath
    {
        get { return biomeSpritePath; }
        set { biomeSpritePath = value; }
    }
    #endregion

    #region TileLocationInfo
    public World World
    {
        get { return world; }
        set { world = value;}
    }

    public int XCoord
    {
        get { return xCoord; }
        set { xCoord = value;}
    }

    public int YCoord
    {
        get { return yCoord; }
        set { yCoord = value; }
    }

    public MagicEnergyTile MagicFeatures
    {
        get { return magicFeatures; }
        set { magicFeatures = value; }
    }

    /// <summary>
    /// The setter replaces the whole list; assigning null here drops the empty list the constructor
    /// created.
    /// </summary>
    public List<WaterFeatureTile> WaterFeatures
    {
        get { return waterFeatures; }
        set { waterFeatures = value; }
    }

    public List<GeologicFeatureTile> GeologicFeatures
    {
        get { return geologicFeatures; }
        set { geologicFeatures = value; }
    }

    public Faction Faction
    {
        get { return faction; }
        set { faction = value; }
    }

    public Settlement Settlement
    {
        get { return settlement; }
        set { settlement = value; }
    }

    public List<ConstructionTile> Constructions
    {
        get { return constructions; }
        set { constructions = value; }
    }
    public List<FloraFeatureTile> Flora
    {
        get { return flora; }
        set { flora = value; }
    }
    #endregion

    /// <summary>
    /// DetermineBiome reads HeightClass, TempClass and PrecipClass, so it must follow the
    /// elevation, temperature and precipitation translators; magic and volcanism do not affect the
    /// biome. Example: elevation 0.5, averageTemp 0.7, annualPrecip 0.5 give Plains at 60 m, Warm
    /// at 15 °C and Seasonal at 250 cm, which together select "Savannah".
    /// </summary>
    public WorldTile(World world, int xCoord, int yCoord, float elevation, float volcanicActivity, float averageTemp, float annualPrecip, float magicEnergy)
    {
        this.World = world;
        this.XCoord = xCoord;
        this.YCoord = yCoord;
        TranslateElevation(elevation);
        TranslateTemperature(averageTemp);
        TranslatePrecipitation(annualPrecip);
        TranslateMagic(magicEnergy);
        TranslateVolcanism(volcanicActivity);
        DetermineBiome();
        // Stored here because TranslateVolcanism sets only VolcanicClass and never keeps the raw
        // value.
        this.VolcanicActivity = volcanicActivity;
        //Set the biome color to white in order to let the floatmap textures show up on the tile.
        this.BiomeColor = new float [] { Color.white.r, Color.white.g, Color.white.b, Color.white.a };
        // Lists start empty rather than null so callers can add features to a new tile straight
        // away.
        this.WaterFeatures = new List<WaterFeatureTile>();
        this.GeologicFeatures = new List<GeologicFeatureTile>();
        this.Flora = new List<FloraFeatureTile>();
        this.Constructions = new List<ConstructionTile>();
    }

    #region Translators and Determinators

    /// <summary>
    /// Bands, with inclusive upper bounds: to 0.05 FaultLine, to 0.5 Normal, to 0.501 HotSpring, to
    /// 0.75 Normal, to 0.751 Geyser, to 0.97 Normal, to 1.0 ActiveVolcano. HotSpring and Geyser
    /// each cover a window only 0.001 wide, so 0.5005 is HotSpring but 0.6 is Normal. The literals
    /// are doubles, so the float argument is widened before each comparison. This method is
    /// private, unlike the other translators, so it cannot be called from outside the class.
    /// </summary>
    private void TranslateVolcanism(float volcanicActivity)
    {
        if (volcanicActivity <= 0.05)
        {
            VolcanicClass = TileVolcanism.FaultLine;
        }
        else if (volcanicActivity <= 0.5)
        {
            VolcanicClass = TileVolcanism.Normal;
        }
        else if (volcanicActivity <= 0.501)
        {
            VolcanicClass = TileVolcanism.HotSpring;
        }
        else if (volcanicActivity <= 0.75)
        {
            VolcanicClass = TileVolcanism.Normal;
        }
        else if (volcanicActivity <= 0.751)
        {
            VolcanicClass = TileVolcanism.Geyser;
        }
        else if (volcanicActivity <= 0.97)
        {
            VolcanicClass = TileVolcanism.Normal;
        }
        else if (volcanicActivity <= 1.0)
        {
            VolcanicClass = TileVolcanism.ActiveVolcano;
        }
    }

    /// <summary>
    /// The class comes from the first inclusive upper bound the input meets, and metres are
    /// (elevation - 0.4) times a per-band scale, so 0.4 maps to 0 m. Examples: 0.2 gives OpenOcean
    /// at -1600 m, 0.3 ShallowSea at -35 m, 0.8 Mountains at 3200 m and 1.0 Summit at 6600 m.
    /// Metres are continuous only where neighbouring bands share a scale: Wetlands and Plains both
    /// use 600, so 0.45 gives 30 m either way, while 0.7 gives 330 m as Hills and just above it
    /// about 2400 m as Mountains.
    /// </summary>
    public void TranslateElevation(float elevation)
    {
        if (elevation <= 0.25f)
        {
            HeightClass = TileElevation.OpenOcean;
            // At 0 this gives -3200 m, and negative inputs go lower still.
            ElevationInMeters = (elevation - 0.4f) * 8000;
        }
        else if (elevation <= 0.4f)
        {
            HeightClass = TileElevation.ShallowSea;
            ElevationInMeters = (elevation - 0.4f) * 350;
        }
        else if (elevation <= 0.41f)
        {
            HeightClass = TileElevation.Shoreline;
            ElevationInMeters = (elevation - 0.4f) * 1000;
        }
        else if (elevation <= 0.45f)
        {
            HeightClass = TileElevation.Wetlands;
            ElevationInMeters = (elevation - 0.4f) * 600;
        }
        else if (elevation <= 0.55f)
        {
            HeightClass = TileElevation.Plains;
            ElevationInMeters = (elevation - 0.4f) * 600;
        }
        else if (elevation <= 0.7f)
        {
            HeightClass = TileElevation.Hills;
            ElevationInMeters = (elevation - 0.4f) * 1100;
        }
        else if (elevation <= 0.9f)
        {
            HeightClass = TileElevation.Mountains;
            ElevationInMeters = (elevation - 0.4f) * 8000;
        }
        else if (elevation <= 0.98f)
        {
            HeightClass = TileElevation.AlpineGlacier;
            ElevationInMeters = (elevation - 0.4f) * 9000;
        }
        else if (elevation <= 1.0f)
        {
            HeightClass = TileElevation.Summit;
            ElevationInMeters = (elevation - 0.4f) * 11000;
        }
    }

    /// <summary>
    /// Each band uses the same linear map, Celsius = averageTemp * 50 - 20, so inputs from 0 to 1
    /// cover -20 to 30 °C and only the class differs between bands. The upper bounds are 0.3 (-5
    /// °C) for Frozen, 0.45 (2.5 °C) for Cold, 0.65 (12.5 °C) for Temperate, 0.8 (20 °C) for Warm
    /// and 1.0 (30 °C) for Tropical.
    /// </summary>
    public void TranslateTemperature(float averageTemp)
    {
        if (averageTemp <= 0.3f)
        {
            TempClass = TileTemp.Frozen;
            TemperatureInCelcius = (averageTemp * 50) - 20;
        }
        else if (averageTemp <= 0.45f)
        {
            TempClass = TileTemp.Cold;
            TemperatureInCelcius = (averageTemp * 50) - 20;
        }
        else if (averageTemp <= 0.65f)
        {
            TempClass = TileTemp.Temperate;
            TemperatureInCelcius = (averageTemp * 50) - 20;
        }
        else if (averageTemp <= 0.8f)
        {
            TempClass = TileTemp.Warm;
            TemperatureInCelcius = (averageTemp * 50) - 20;
        }
        else if (averageTemp <= 1.0f)
        {
            TempClass = TileTemp.Tropical;
            TemperatureInCelcius = (averageTemp * 50) - 20;
        }
    }

    /// <summary>
    /// Each band uses rainfall = annualRainfall * 500, so inputs from 0 to 1 cover 0 to 500 cm. The
    /// classes split that range into five equal steps of 100 cm: Parched up to 100, Dry up to 200,
    /// Seasonal up to 300, Wet up to 400 and Saturated up to 500. Example: 0.55 gives 275 cm,
    /// Seasonal.
    /// </summary>
    public void TranslatePrecipitation(float annualRainfall)
    {
        if (annualRainfall <= 0.2f)
        {
            PrecipClass = TilePrecip.Parched;
            RainfallInCM = annualRainfall * 500;
        }
        else if (annualRainfall <= 0.4f)
        {
            PrecipClass = TilePrecip.Dry;
            RainfallInCM = annualRainfall * 500;
        }
        else if (annualRainfall <= 0.6f)
        {
            PrecipClass = TilePrecip.Seasonal;
            RainfallInCM = annualRainfall * 500;
        }
        else if (annualRainfall <= 0.8f)
        {
            PrecipClass = TilePrecip.Wet;
            RainfallInCM = annualRainfall * 500;
        }
        else if (annualRainfall <= 1.0f)
        {
            PrecipClass = TilePrecip.Saturated;
            RainfallInCM = annualRainfall * 500;
        }
    }

    /// <summary>
    /// Sets only the class and a description text. The wide band above 0.2 up to 0.8 is Normal,
    /// which leaves Tainted and Blessed a 0.2-wide band at each end. This value does not feed
    /// DetermineBiome, and MagicFeatures is not touched here.
    /// </summary>
    public void TranslateMagic(float energy)
    {
        if (energy <= 0.2f)
        {
            MagicClass = TileEnergy.Tainted;
            EnergyDescription = "This area hums with negative demonic energy.";
        }
        else if (energy <= 0.8f)
        {
            MagicClass = TileEnergy.Normal;
            EnergyDescription = "";
        }
        else if (energy <= 1.0f)
        {
            MagicClass = TileEnergy.Blessed;
            EnergyDescription = "This area has been consecrated by the gods.";
        }
    }

    //assigns biome strings and classes to tiles based on tile heightClass, temperature, and rainfall
    public void DetermineBiome()
    {

        //Mountains and Glaciers
		switch(HeightClass)
		{
			// Summit and AlpineGlacier ignore climate. Every other height class picks its biome
			// from TempClass, and the land classes also use PrecipClass. Biome is a display name
			// and BiomeClass is the category, so several names share one class; for example,
			// "Desert Foothills" and "Mountainous Desert" are both Desert. Only the three class
			// properties are read here, so this must be run again after any of them changes.
			case TileElevation.Summit:
				Biome = "Summit";
				BiomeClass = WorldTile.TileBiome.Summit; 
				break;

			case TileElevation.AlpineGlacier:
				Biome = "Alpine Glacier";
				BiomeClass = WorldTile.TileBiome.Glacier;
				break;

			// Within Mountains, Hills, Plains and Wetlands, the temperature switch lists Tropical,
			// Warm, Temperate and Cold, so Frozen always reaches the default and gives a
			// Glacier-class biome. Within each temperature, any precipitation class not listed
			// falls to the wetter default. Example: Mountains, Cold and Wet skip the Parched and
			// Dry cases and give "Mountainous Taiga".
			case TileElevation.Mountains:
				//Mountain Biomes
				switch(TempClass)
				{
					case TileTemp.Tropical:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Mountainous Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Mountainous Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							// Covers Seasonal, Wet and Saturated.
							default:
								Biome = "Mountainous Tropical Rainforest";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Warm:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Mountainous Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Mountainous Arid Badlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Mountainous Seasonal Forest";
                                BiomeClass = WorldTile.TileBiome.SeasonalForest;
                                break;

							default:
								Biome = "Mountainous Tropical Rainforest";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Temperate:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Mountainous Arid Badlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Dry:
                                Biome = "Mountainous Arid Badlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Mountainous Seasonal Forest";
                                BiomeClass = WorldTile.TileBiome.SeasonalForest;
                                break;

							default:
								Biome = "Mountainous Temperate Rainforest";
                                BiomeClass = WorldTile.TileBiome.TemperateRainforest;
                                break;
						}
						break;

					case TileTemp.Cold:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Mountainous Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							case TilePrecip.Dry:
                                Biome = "Mountainous Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							default:
								Biome = "Mountainous Taiga";
                                BiomeClass = WorldTile.TileBiome.Taiga;
                                break;
						}
						break;

					// Reached only by Frozen, the one TileTemp value not listed above.
					default:
						Biome = "Alpine Glacier";
                                BiomeClass = WorldTile.TileBiome.Glacier;
                                break;
				}//close temp switch for mountains
				break;

			// Hills follow the mountain table with "Foothills" names, except that Tropical and
			// Warm tiles with Seasonal rain become Savannah instead of forest.
			case TileElevation.Hills:
				//Hills Biomes
				switch(TempClass)
				{
					case TileTemp.Tropical:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert Foothills";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Desert Foothills";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Savannah Foothills";
                                BiomeClass = WorldTile.TileBiome.Savannah;
                                break;

							default:
								Biome = "Tropical Rainforest Foothills";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Warm:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert Foothills";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Arid Badlands Foothills";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Savannah Foothills";
                                BiomeClass = WorldTile.TileBiome.Savannah;
                                break;

							default:
								Biome = "Tropical Rainforest Foothills";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Temperate:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Arid Badlands Foothills";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Dry:
                                Biome = "Arid Badlands Foothills";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Seasonal Forest Foothills";
                                BiomeClass = WorldTile.TileBiome.SeasonalForest;
                                break;

							default:
								Biome = "Temperate Rainforest Foothills";
                                BiomeClass = WorldTile.TileBiome.TemperateRainforest;
                                break;
						}
						break;

					case TileTemp.Cold:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Tundra Foothills";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							case TilePrecip.Dry:
                                Biome = "Tundra Foothills";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							default:
								Biome = "Taiga Foothills";
                                BiomeClass = WorldTile.TileBiome.Taiga;
                                break;
						}
						break;

					default:
						Biome = "Glacial Flow";
                                BiomeClass = WorldTile.TileBiome.Glacier;
                                break;
				} //close temp switch for hills
				break;

			// Plains match the hill table with plain names, except under Temperate, where both Dry
			// and Seasonal give Grasslands instead of badlands and seasonal forest.
			case TileElevation.Plains:
				//Low-lying Grassland Biomes
				switch(TempClass)
				{
					case TileTemp.Tropical:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Savannah";
                                BiomeClass = WorldTile.TileBiome.Savannah;
                                break;

							default:
								Biome = "Tropical Rainforest";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Warm:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Arid Badlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Savannah";
                                BiomeClass = WorldTile.TileBiome.Savannah;
                                break;

							default:
								Biome = "Tropical Rainforest";
                                BiomeClass = WorldTile.TileBiome.TropicalRainforest;
                                break;
						}
						break;

					case TileTemp.Temperate:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Arid Badlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							case TilePrecip.Dry:
                                Biome = "Grasslands";
                                BiomeClass = WorldTile.TileBiome.Grasslands;
                                break;

							case TilePrecip.Seasonal:
                                Biome = "Grasslands";
                                BiomeClass = WorldTile.TileBiome.Grasslands;
                                break;

							default:
								Biome = "Temperate Rainforest";
                                BiomeClass = WorldTile.TileBiome.TemperateRainforest;
                                break;
						}
						break;

					case TileTemp.Cold:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							case TilePrecip.Dry:
                                Biome = "Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							default:
								Biome = "Taiga";
                                BiomeClass = WorldTile.TileBiome.Taiga;
                                break;
						}
						break;

					default:
						Biome = "Glacial Plains";
                                BiomeClass = WorldTile.TileBiome.Glacier;
                                break;
				}//close temp switch for plains
				break;

			// Wetlands turn any rain wetter than Dry into a wet biome chosen by temperature: Swamp
			// when Tropical or Warm, Bog when Cold, and Marsh when Temperate, where Marsh also
			// takes Dry.
			case TileElevation.Wetlands:
				//Wetter lowlands biomes
				switch(TempClass)
				{
					case TileTemp.Tropical:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							default:
								Biome = "Swamp";
                                BiomeClass = WorldTile.TileBiome.Swamp;
                                break;
						}
						break;

					case TileTemp.Warm:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Desert";
                                BiomeClass = WorldTile.TileBiome.Desert;
                                break;

							case TilePrecip.Dry:
                                Biome = "AridBadlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							default:
								Biome = "Swamp";
                                BiomeClass = WorldTile.TileBiome.Swamp;
                                break;
						}
						break;

					case TileTemp.Temperate:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "AridBadlands";
                                BiomeClass = WorldTile.TileBiome.AridBadlands;
                                break;

							default:
								Biome = "Marsh";
                                BiomeClass = WorldTile.TileBiome.Marsh;
                                break;
						}
						break;

					case TileTemp.Cold:
						switch(PrecipClass)
						{
							case TilePrecip.Parched:
                                Biome = "Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							case TilePrecip.Dry:
                                Biome = "Tundra";
                                BiomeClass = WorldTile.TileBiome.Tundra;
                                break;

							default:
								Biome = "Bog";
                                BiomeClass = WorldTile.TileBiome.Bog;
                                break;
						}
						break;

					default:
						Biome = "Glacial Plains";
                                BiomeClass = WorldTile.TileBiome.Glacier;
                                break;
				}//close temp switch for lowlands
				break;

			// Shoreline, ShallowSea and the ocean default read temperature only; on the shore,
			// Temperate and Cold both fall to Rocky Shore.
			case TileElevation.Shoreline:
				switch(TempClass)
				{
					case TileTemp.Warm:
					case TileTemp.Tropical:
						// Warm reaches this branch by falling through the empty case label above
						// it.
						Biome = "Tropical Beach";
                        BiomeClass = WorldTile.TileBiome.TropicalBeach;
						break;

					case TileTemp.Frozen:
						Biome = "Glacial Terminus";
                                BiomeClass = WorldTile.TileBiome.Glacier;
                                break;

					default:
						Biome = "Rocky Shore";
                                BiomeClass = WorldTile.TileBiome.RockyShore;
                                break;
				}
				break;

			// Temperate falls to the default, and only Frozen changes the category, to IceSheet.
			case TileElevation.ShallowSea:
				switch(TempClass)
				{
					case TileTemp.Warm:
					case TileTemp.Tropical:
						Biome = "Tropical Shallow Sea";
                        BiomeClass = WorldTile.TileBiome.ShallowSea;
                        break;

					case TileTemp.Cold:
						Biome = "Frigid Shallow Sea";
                        BiomeClass = WorldTile.TileBiome.ShallowSea;
                        break;

					case TileTemp.Frozen:
						Biome = "Ice Sheet";
                        BiomeClass = WorldTile.TileBiome.IceSheet;
                        break;

					default:
						Biome = "Shallow Sea";
                        BiomeClass = WorldTile.TileBiome.ShallowSea;
                        break;
				}//close temp switch for shallow sea
				break;

			// Reached by OpenOcean, the only TileElevation value without its own case above, and
			// by any integer cast to the enum that matches no member.
			default:
				switch(TempClass)
				{
					case TileTemp.Warm:
					case TileTemp.Tropical:
						Biome = "Tropical Open Ocean";
                        BiomeClass = WorldTile.TileBiome.OpenOcean;
                        break;

					case TileTemp.Cold:
						Biome = "Frigid Open Ocean";
                        BiomeClass = WorldTile.TileBiome.OpenOcean;
                        break;

					case TileTemp.Frozen:
						Biome = "Ice Sheet";
                        BiomeClass = WorldTile.TileBiome.IceSheet;
                        break;

					default:
						Biome = "Open Ocean";
                        BiomeClass = WorldTile.TileBiome.OpenOcean;
                        break;
				}//close temp switch for open ocean
				break;
		}//close height switch for biomes
    }
    #endregion

    #region Tile Enumerations

    /// <summary>
    /// Coarser than the Biome string, because DetermineBiome maps several display names to one
    /// value; compare BiomeClass when testing a category.
    /// </summary>
    public enum TileBiome
    {
        Summit,
        Glacier,
        TropicalRainforest,
        Swamp,
        Savannah,
        Desert,
        SeasonalForest,
        AridBadlands,
        TemperateRainforest,
        Marsh,
        Grasslands,
        Taiga,
        Bog,
        Tundra,
        TropicalBeach,
        RockyShore,
        ShallowSea,
        OpenOcean,
        IceSheet,
        Lake,
        None
    }

    /// <summary>
    /// Declared lowest to highest, in the order of TranslateElevation's thresholds; members take
    /// the integers 0 to 8 in this order, so reordering them changes their numeric values.
    /// </summary>
    public enum TileElevation
    {
        OpenOcean,
        ShallowSea,
        Shoreline,
        Wetlands,
        Plains,
        Hills,
        Mountains,
        AlpineGlacier,
        Summit
    }

    /// <summary>
    /// Normal is listed first, so it is the enum's zero value and the result of
    /// default(TileVolcanism).
    /// </summary>
    public enum TileVolcanism
    {
        Normal,
        FaultLine,
        HotSpring,
        Geyser,
        ActiveVolcano
    }

    /// <summary>
    /// Listed hottest first, the reverse of TranslateTemperature's ascending thresholds, so
    /// Tropical is the zero value.
    /// </summary>
    public enum TileTemp
    {
        Tropical,
        Warm,
        Temperate,
        Cold,
        Frozen
    }

    /// <summary>
    /// Listed wettest first, the reverse of TranslatePrecipitation's ascending thresholds.
    /// </summary>
    public enum TilePrecip
    {
        Saturated,
        Wet,
        Seasonal,
        Dry,
        Parched
    }

    /// <summary>
    /// Listed from TranslateMagic's top band down, so Blessed is the zero value.
    /// </summary>
    public enum TileEnergy
    {
        Blessed,
        Normal,
        Tainted
    }
    #endregion
}
