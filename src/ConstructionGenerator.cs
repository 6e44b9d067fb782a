/*
 * Scatters ancient landmarks (monoliths, obelisks, temples and towers) across the generated world
 * map by random trial placement. GenerateConstructions drives four per-type generators. Each draws
 * candidate tiles from the shared cController.RNG and rejects ice and water biomes, faction
 * settlement tiles and tiles that already hold a construction. It then appends the accepted tile
 * to the matching list on cController. Because each landmark is added to its list at once, every
 * later placement checks against it, so no two landmarks share a tile. The world grid in mapGen
 * and the faction lists in wmfController must exist before the first call.
 */
using UnityEngine;

public class ConstructionGenerator : MonoBehaviour
{
	/// <summary>
	/// Holds the shared RNG, the sprite class table and the four construction lists that every
	/// generator both reads for collisions and appends to.
	/// </summary>
	public ConstructionController cController;
	/// <summary>
	/// Supplies the map size that bounds each random draw and the world grid whose tile biome
	/// decides whether a candidate is usable.
	/// </summary>
	public WorldMapGenerator mapGen;
	/// <summary>
	/// Only its fController.Factions is read here, to keep landmarks off the tiles of capitals,
	/// cities, villages and outposts.
	/// </summary>
	public WorldMapFeaturesController wmfController;
	
    /// <summary>
    /// Each pass tries one monolith, three obelisks, three temples and one tower, so rMultiplier 2
    /// yields at most 16 landmarks; zero or a negative value places nothing. Call order matters:
    /// all draws come from one RNG, so reordering these calls changes every later coordinate, and
    /// each type is checked against everything placed before it.
    /// </summary>
    public void GenerateConstructions(int rMultiplier)
	{
		for(int i = 0; i < rMultiplier; i++)
		{
			GenerateMonolith();
			GenerateObelisks();
			GenerateTemples();
			GenerateTower();
		}
	}
	
	/// <summary>
	/// Makes one placement of up to 50 random tries. A run that fails every try adds nothing but
	/// still consumes its RNG draws, which shifts all later results.
	/// </summary>
	void GenerateMonolith()
	{
		int searchX = 0;
		int searchY = 0;
		bool positionFound = false;
		int count = 0;
		
		// Ends as soon as a try survives every check with positionFound still true, or after the
		// 50th try.
		while(!positionFound && count < 50)
		{
			// Each try starts with the flag set. The checks below can only clear it, so a tile
			// passes only if no check rejects it.
			positionFound = true;
			count++;
			// The upper bound of Random.Next is exclusive, so X ranges from 0 to mapWidth - 1, the
			// last column included.
			searchX = cController.RNG.Next(0, mapGen.mapWidth);
			// Y is drawn after X, and both index WorldMap as [x, y], so the width must match the
			// grid's first dimension and the height its second.
			searchY = cController.RNG.Next(0, mapGen.mapHeight);
			
			//determine if potential search position is possible
			if(mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Glacier ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.IceSheet ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Lake ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.OpenOcean ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.ShallowSea)
			{
				// An ice or water tile is rejected at once, without scanning factions or
				// constructions, so such tries cost little.
				positionFound = false;
				
			}
			else
			{
				//go thru factions
				foreach(Faction tF in wmfController.fController.Factions)
				{
					//cap
					if(tF.FactionCapital.XCoord == searchX && tF.FactionCapital.YCoord == searchY)
					{
						// A capital tile is taken. Breaking the faction loop here skips the
						// settlement lists, because positionFound is already false.
						positionFound = false;
						break;
					}
					//cities
					foreach(Settlement tC in tF.FactionCities)
					{
						// A match only breaks out of this city loop; the test after the loop is
						// what stops the faction scan.
						if(tC.XCoord == searchX && tC.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					// Without this test the scan would go on to villages and later factions.
					// positionFound would stay false, so the result would be the same, but the
					// work would be wasted.
					if(!positionFound)
						break;
					//villages
					foreach(Settlement tV in tF.FactionVillages)
					{
						if(tV.XCoord == searchX && tV.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					if(!positionFound)
						break;
					//outposts
					foreach(Settlement tO in tF.FactionOutposts)
					{
						if(tO.XCoord == searchX && tO.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					if(!positionFound)
						break;
				}
				
				//if still valid, check for constructions
				if(positionFound)
				{
					//loop thru monoliths
					foreach(ConstructionTile tM in cController.Monoliths)
					{
						// All four landmark lists are checked in turn, including entries added
						// earlier in this same GenerateConstructions pass, and each nested test
						// runs only while the tile is still valid.
						if(tM.CoordX == searchX && tM.CoordY == searchY)
						{
							positionFound = false;
							break;
						}
					}
					
					//if still valid, loop thru obelisks
					if(positionFound)
					{
						foreach(ConstructionTile tO in cController.Obelisks)
						{
							if(tO.CoordX == searchX && tO.CoordY == searchY)
							{
								positionFound = false;
								break;
							}
						}
						
						//if still valid loop thru temples
						if(positionFound)
						{
							foreach(ConstructionTile tT in cController.Temples)
							{
								if(tT.CoordX == searchX && tT.CoordY == searchY)
								{
									positionFound = false;
									break;
								}
							}
							
							//if still valid loop thru towers
							if(positionFound)
							{
								foreach(ConstructionTile tC in cController.Towers)
								{
									if(tC.CoordX == searchX && tC.CoordY == searchY)
									{
										positionFound = false;
										break;
									}
								}
							}
						}
					}
				}
			}
		}
		
		// A tile found valid on any of the 50 tries, the last included, places the landmark.
		if(positionFound)
		{
			// searchX and searchY still hold the last try's coordinates, which are the accepted
			// ones when positionFound is true.
			ConstructionTile tC = new ConstructionTile();
			tC.CoordX = searchX;
			tC.CoordY = searchY;
			tC.ConType = ConstructionTile.ConstructionType.Monolith;
			// BelongsTo and Description get the same fixed text; no faction is recorded as owner.
			tC.BelongsTo = "Ancient Monolithic Stone Structure";
			tC.Description = "Ancient Monolithic Stone Structure";
			// NotARoad is also part of the sprite lookup key below, so it selects the non-road
			// entry for this type in cController.classes.
			tC.RType = ConstructionTile.RoadType.NotARoad;
			tC.RDirection = ConstructionTile.RoadDirection.NotARoad;
			// Takes the first class entry whose construction type and road type both match. If
			// none matches, the loop ends without a draw and SpritePath keeps its default value.
			for(int i = 0; i < cController.classes.Length; i++)
			{
				if(cController.classes[i].conType == tC.ConType && cController.classes[i].rType == tC.RType)
				{
					//get a random sprite for this construction type
					int tR = cController.RNG.Next(0, cController.classes[i].SpritePaths.Length);
					tC.SpritePath = cController.classes[i].SpritePaths[tR];
					break;
				}
			}
			// Once added here, this monolith is part of the collision checks of every later
			// generator call.
			cController.Monoliths.Add(tC);
		}
		else
		{
			// Failure is only logged and the caller gets no signal, so afterwards fewer landmarks
			// than requested can exist.
			Debug.Log("No Valid Coordinates Found");
		}
	}
	
	/// <summary>
	/// Runs three independent placements with the same checks as GenerateMonolith. A failed one is
	/// logged, and the loop moves on to the next.
	/// </summary>
	void GenerateObelisks()
	{
		for(int i = 0; i < 3; i++)
		{
			int searchX = 0;
			int searchY = 0;
			bool positionFound = false;
			int count = 0;
			
			// count is reset for each of the three obelisks, so each gets its own budget of 50
			// tries.
			while(!positionFound && count < 50)
			{
				positionFound = true;
				count++;
				// With a 100 by 50 map, X falls in 0 to 99 and Y in 0 to 49, so every one of the
				// 5000 tiles can be drawn.
				searchX = cController.RNG.Next(0, mapGen.mapWidth);
				searchY = cController.RNG.Next(0, mapGen.mapHeight);
				
				//determine if potential search position is possible
				if(mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Glacier ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.IceSheet ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Lake ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.OpenOcean ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.ShallowSea)
				{
					positionFound = false;
					
				}
				else
				{
					//go thru factions
					foreach(Faction tF in wmfController.fController.Factions)
					{
						//cap
						if(tF.FactionCapital.XCoord == searchX && tF.FactionCapital.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
						//cities
						foreach(Settlement tC in tF.FactionCities)
						{
							if(tC.XCoord == searchX && tC.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
						//villages
						foreach(Settlement tV in tF.FactionVillages)
						{
							if(tV.XCoord == searchX && tV.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
						//outposts
						foreach(Settlement tO in tF.FactionOutposts)
						{
							if(tO.XCoord == searchX && tO.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
					}
					
					//if still valid, check for constructions
					if(positionFound)
					{
						//loop thru monoliths
						foreach(ConstructionTile tM in cController.Monoliths)
						{
							if(tM.CoordX == searchX && tM.CoordY == searchY)
							{
								positionFound = false;
								break;
							}
						}
						
						//if still valid, loop thru obelisks
						if(positionFound)
						{
							// Obelisks placed by earlier iterations of the outer loop are already
							// in this list, which keeps the three apart.
							foreach(ConstructionTile tO in cController.Obelisks)
							{
								if(tO.CoordX == searchX && tO.CoordY == searchY)
								{
									positionFound = false;
									break;
								}
							}
							
							//if still valid loop thru temples
							if(positionFound)
							{
								foreach(ConstructionTile tT in cController.Temples)
								{
									if(tT.CoordX == searchX && tT.CoordY == searchY)
									{
										positionFound = false;
										break;
									}
								}
								
								//if still valid loop thru towers
								if(positionFound)
								{
									foreach(ConstructionTile tC in cController.Towers)
									{
										if(tC.CoordX == searchX && tC.CoordY == searchY)
										{
											positionFound = false;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			
			// A tile found valid on the 50th try is placed here as well.
			if(positionFound)
			{
				ConstructionTile tO = new ConstructionTile();
				tO.CoordX = searchX;
				tO.CoordY = searchY;
				tO.ConType = ConstructionTile.ConstructionType.Obelisk;
				tO.BelongsTo = "Ancient Magic Obelisk";
				tO.Description = "Ancient Magic Obelisk";
				tO.RType = ConstructionTile.RoadType.NotARoad;
				tO.RDirection = ConstructionTile.RoadDirection.NotARoad;
				// j is the index here because i already counts the three obelisks.
				for(int j = 0; j < cController.classes.Length; j++)
				{
					if(cController.classes[j].conType == tO.ConType && cController.classes[j].rType == tO.RType)
					{
						//get a random sprite for this construction type
						int tR = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
						tO.SpritePath = cController.classes[j].SpritePaths[tR];
						break;
					}
				}
				// Added before the next iteration, so the next obelisk's checks see this one.
				cController.Obelisks.Add(tO);
			}
			else
			{
				Debug.Log("No Valid Coordinates Found");
			}
		}
	}
	
	/// <summary>
	/// Same three-attempt scheme as GenerateObelisks, differing only in the construction type, the
	/// text and the list used.
	/// </summary>
	void GenerateTemples()
	{
		for(int i = 0; i < 3; i++)
		{
			int searchX = 0;
			int searchY = 0;
			bool positionFound = false;
			int count = 0;
			
			while(!positionFound && count < 50)
			{
				positionFound = true;
				count++;
				searchX = cController.RNG.Next(0, mapGen.mapWidth);
				searchY = cController.RNG.Next(0, mapGen.mapHeight);
				
				//determine if potential search position is possible
				if(mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Glacier ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.IceSheet ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Lake ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.OpenOcean ||
					mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.ShallowSea)
				{
					positionFound = false;
					
				}
				else
				{
					//go thru factions
					foreach(Faction tF in wmfController.fController.Factions)
					{
						//cap
						if(tF.FactionCapital.XCoord == searchX && tF.FactionCapital.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
						//cities
						foreach(Settlement tC in tF.FactionCities)
						{
							if(tC.XCoord == searchX && tC.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
						//villages
						foreach(Settlement tV in tF.FactionVillages)
						{
							if(tV.XCoord == searchX && tV.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
						//outposts
						foreach(Settlement tO in tF.FactionOutposts)
						{
							if(tO.XCoord == searchX && tO.YCoord == searchY)
							{
								positionFound = false;
								break;
							}
						}
						if(!positionFound)
							break;
					}
					
					//if still valid, check for constructions
					if(positionFound)
					{
						//loop thru monoliths
						foreach(ConstructionTile tM in cController.Monoliths)
						{
							if(tM.CoordX == searchX && tM.CoordY == searchY)
							{
								positionFound = false;
								break;
							}
						}
						
						//if still valid, loop thru obelisks
						if(positionFound)
						{
							foreach(ConstructionTile tO in cController.Obelisks)
							{
								if(tO.CoordX == searchX && tO.CoordY == searchY)
								{
									positionFound = false;
									break;
								}
							}
							
							//if still valid loop thru temples
							if(positionFound)
							{
								// Temples placed earlier in this call are already listed here, so
								// the three never coincide.
								foreach(ConstructionTile tT in cController.Temples)
								{
									if(tT.CoordX == searchX && tT.CoordY == searchY)
									{
										positionFound = false;
										break;
									}
								}
								
								//if still valid loop thru towers
								if(positionFound)
								{
									foreach(ConstructionTile tC in cController.Towers)
									{
										if(tC.CoordX == searchX && tC.CoordY == searchY)
										{
											positionFound = false;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			
			// A tile found valid on the 50th try is also placed here.
			if(positionFound)
			{
				ConstructionTile tT = new ConstructionTile();
				tT.CoordX = searchX;
				tT.CoordY = searchY;
				tT.ConType = ConstructionTile.ConstructionType.Temple;
				tT.BelongsTo = "Ancient Temple To The Gods";
				tT.Description = "Ancient Temple To The Gods";
				tT.RType = ConstructionTile.RoadType.NotARoad;
				tT.RDirection = ConstructionTile.RoadDirection.NotARoad;
				for(int j = 0; j < cController.classes.Length; j++)
				{
					if(cController.classes[j].conType == tT.ConType && cController.classes[j].rType == tT.RType)
					{
						//get a random sprite for this construction type
						int tR = cController.RNG.Next(0, cController.classes[j].SpritePaths.Length);
						tT.SpritePath = cController.classes[j].SpritePaths[tR];
						break;
					}
				}
				// Appended at once, so the remaining temples in this loop and the tower placed
				// after it avoid this tile.
				cController.Temples.Add(tT);
			}
			else
			{
				Debug.Log("No Valid Coordinates Found");
			}
		}
	}
	
	/// <summary>
	/// A single placement like GenerateMonolith. Because it runs last in each pass, its tries must
	/// avoid every monolith, obelisk and temple placed before it, which leaves fewer free tiles on
	/// a crowded map.
	/// </summary>
	void GenerateTower()
	{
		int searchX = 0;
		int searchY = 0;
		bool positionFound = false;
		int count = 0;
		
		// Each try draws two numbers from the shared RNG, so a tower that needs many tries moves
		// the sequence seen by the next pass.
		while(!positionFound && count < 50)
		{
			positionFound = true;
			count++;
			searchX = cController.RNG.Next(0, mapGen.mapWidth);
			searchY = cController.RNG.Next(0, mapGen.mapHeight);
			
			//determine if potential search position is possible
			if(mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Glacier ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.IceSheet ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.Lake ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.OpenOcean ||
				mapGen.world.WorldMap[searchX,searchY].BiomeClass == WorldTile.TileBiome.ShallowSea)
			{
				positionFound = false;
				
			}
			else
			{
				//go thru factions
				foreach(Faction tF in wmfController.fController.Factions)
				{
					//cap
					if(tF.FactionCapital.XCoord == searchX && tF.FactionCapital.YCoord == searchY)
					{
						positionFound = false;
						break;
					}
					//cities
					foreach(Settlement tC in tF.FactionCities)
					{
						if(tC.XCoord == searchX && tC.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					if(!positionFound)
						break;
					//villages
					foreach(Settlement tV in tF.FactionVillages)
					{
						if(tV.XCoord == searchX && tV.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					if(!positionFound)
						break;
					//outposts
					foreach(Settlement tO in tF.FactionOutposts)
					{
						if(tO.XCoord == searchX && tO.YCoord == searchY)
						{
							positionFound = false;
							break;
						}
					}
					if(!positionFound)
						break;
				}
				
				//if still valid, check for constructions
				if(positionFound)
				{
					//loop thru monoliths
					foreach(ConstructionTile tM in cController.Monoliths)
					{
						if(tM.CoordX == searchX && tM.CoordY == searchY)
						{
							positionFound = false;
							break;
						}
					}
					
					//if still valid, loop thru obelisks
					if(positionFound)
					{
						foreach(ConstructionTile tO in cController.Obelisks)
						{
							if(tO.CoordX == searchX && tO.CoordY == searchY)
							{
								positionFound = false;
								break;
							}
						}
						
						//if still valid loop thru temples
						if(positionFound)
						{
							foreach(ConstructionTile tT in cController.Temples)
							{
								if(tT.CoordX == searchX && tT.CoordY == searchY)
								{
									positionFound = false;
									break;
								}
							}
							
							//if still valid loop thru towers
							if(positionFound)
							{
								// This list also holds towers from earlier passes of
								// GenerateConstructions, so towers never stack on one tile.
								foreach(ConstructionTile tC in cController.Towers)
								{
									if(tC.CoordX == searchX && tC.CoordY == searchY)
									{
										positionFound = false;
										break;
									}
								}
							}
						}
					}
				}
			}
		}
		
		// As in the other generators, any of the 50 tries can succeed.
		if(positionFound)
		{
			ConstructionTile tC = new ConstructionTile();
			tC.CoordX = searchX;
			tC.CoordY = searchY;
			tC.ConType = ConstructionTile.ConstructionType.Tower;
			tC.BelongsTo = "Ancient Wizard's Tower";
			tC.Description = "Ancient Wizard's Tower";
			tC.RType = ConstructionTile.RoadType.NotARoad;
			tC.RDirection = ConstructionTile.RoadDirection.NotARoad;
			// Same lookup as for the other types: the first entry matching Tower and NotARoad
			// supplies the sprite list.
			for(int i = 0; i < cController.classes.Length; i++)
			{
				if(cController.classes[i].conType == tC.ConType && cController.classes[i].rType == tC.RType)
				{
					//get a random sprite for this construction type
					int tR = cController.RNG.Next(0, cController.classes[i].SpritePaths.Length);
					tC.SpritePath = cController.classes[i].SpritePaths[tR];
					break;
				}
			}
			cController.Towers.Add(tC);
		}
		else
		{
			// As with the other types, nothing is added, and the pass simply goes on.
			Debug.Log("No Valid Coordinates Found");
		}
	}
}
