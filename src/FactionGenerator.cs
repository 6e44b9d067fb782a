using System.Collections.Generic;
using UnityEngine;

public class FactionGenerator : MonoBehaviour
{
	private System.Random rng;
	
    /// <summary>
    /// This must be called before GenerateFactions, or rng is null and the call throws. The same
    /// seed gives the same ages.
    /// </summary>
    public void SeedFactionGenerator(int seed)
	{
		//initialize random number generator
		rng = new System.Random(seed);
	}
	
	/// <summary>
	/// Races are handed out in turn, 0 to 3. For example, count 6 gives races 0,1,2,3,0,1 with
	/// reference numbers 0 to 5. Zero or a negative count returns an empty list.
	/// </summary>
	public List<Faction> GenerateFactions(int count)
	{
		//init vars
		int i = 0;
		List<Faction> retList = new List<Faction>();
		
		//for every faction need
		while(i < count)
		{
			//process this loop through the values of the faction race enum
			for(int j = 0; j < 4; j++)
			{
				Faction newFaction = new Faction();
				newFaction.FactionRefNumber = i;
				newFaction.Race = (Faction.FactionRace) j;
				// The upper bound is exclusive, so only ages 1 and 2 are ever drawn.
				newFaction.Age = (Faction.FactionAge) rng.Next(1, 3);
				newFaction.FactionName = newFaction.FactionRefNumber + " - " + newFaction.Age.ToString() +
				" " + newFaction.Race.ToString();
				newFaction.LeaderName = "Randomly Generated " + newFaction.Race + " Name Goes Here!";
				retList.Add(newFaction);
				i++;
				// This stops in the middle of a race cycle once count is reached, so count does
				// not need to be a multiple of 4.
				if(i == count)
					break;
			}
			if(i == count)
				break;
		}
		
		return retList;
	}
}
