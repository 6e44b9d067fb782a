/*
 * Models one faction: race, age, names, a reference number, and its settlements split into one
 * capital plus city, village and outpost lists. A Settlement copies name, reference number and
 * race from its faction when built, and WorldController.FinalizeWorld walks these lists to tag the
 * map tiles each settlement stands on.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Faction
{
    public enum FactionRace { Human, Elven, Dwarven, Orcish }
    private FactionRace race;
    public FactionRace Race
    {
        get { return race; }
        set { race = value; }
    }

    public enum FactionAge { New, Young, Mature, Ancient }
    private FactionAge age;
    public FactionAge Age
    {
        get { return age; }
        set { age = value; }
    }
    
    private string factionName;
    public string FactionName
    {
        get { return factionName; }
        set { factionName = value; }
    }

    private string leaderName;
    public string LeaderName
    {
        get { return leaderName; }
        set { leaderName = value; }
    }

    private int factionRefNumber;
    public int FactionRefNumber
    {
        get { return factionRefNumber; }
        set { factionRefNumber = value; }
    }

    /// <summary>
    /// Wealth, population and rate values have no accessors, so only code inside this class can
    /// read or change them.
    /// </summary>
    private float factionWealth;
    private int factionPop;
    private float birthRate;
    private float growthRate;

    private Settlement factionCapital;
    public Settlement FactionCapital
    {
        get { return factionCapital; }
        set { factionCapital = value; }
    }
    private List<Settlement> factionCities;
    public List<Settlement> FactionCities
    {
        get { return factionCities; }
        set { factionCities = value; }
    }
    private List<Settlement> factionVillages;
    public List<Settlement> FactionVillages
    {
        get { return factionVillages; }
        set { factionVillages = value; }
    }
    private List<Settlement> factionOutposts;
    public List<Settlement> FactionOutposts
    {
        get { return factionOutposts; }
        set { factionOutposts = value; }
    }

    /// <summary>
    /// Starts the three settlement lists empty so loops over them run zero times; the capital stays
    /// null until assigned, yet FinalizeWorld reads its coordinates for every faction.
    /// </summary>
    public Faction()
    {
        factionCities = new List<Settlement>();
        FactionVillages = new List<Settlement>();
        factionOutposts = new List<Settlement>();
    }
}
