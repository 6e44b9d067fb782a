/*
 * Records one settlement: its rank, age, owning faction's name, number and race, its own name,
 * number, wealth, banner path, four population counts and map coordinates. The constructor takes a
 * snapshot of the faction's identity, so renaming or renumbering the faction later leaves existing
 * settlements unchanged. FinalizeWorld places a settlement on a tile only where its coordinates
 * equal that tile's x and y.
 */
using UnityEngine;

[System.Serializable]
public class Settlement
{
    public enum SettlementType { Capital, City, Village, Outpost }
    private SettlementType type;
    public SettlementType Type
    {
        get { return type; }
        set { type = value; }
    }

    public enum SettlementAge { New, Young, Mature, Ancient }
    private SettlementAge age;
    public SettlementAge Age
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

    private int factionRefNumber;
    public int FactionRefNumber
    {
        get { return factionRefNumber; }
        set { factionRefNumber = value; }
    }

    private string settlementName;
    public string SettlementName
    {
        get { return settlementName; }
        set { settlementName = value; }
    }

    private int settlementRefNumber;
    public int SettlementRefNumber
    {
        get { return settlementRefNumber; }
        set { settlementRefNumber = value; }
    }

    private float settlementWealth;
    public float SettlementWealth
    {
        get { return settlementWealth; }
        set { settlementWealth = value; }
    }

    private string bannerPath;
    public string BannerPath
    {
        get { return bannerPath; }
        set { bannerPath = value; }
    }

    private int sAMPop;
    public int SAMPop
    {
        get { return sAMPop; }
        set { sAMPop = value; }
    }

    private int sAFPop;
    public int SAFPop
    {
        get { return sAFPop; }
        set { sAFPop = value; }
    }

    private int sYMPop;
    public int SYMPop
    {
        get { return sYMPop; }
        set { sYMPop = value; }
    }

    private int sYFPop;
    public int SYFPop
    {
        get { return sYFPop; }
        set { sYFPop = value; }
    }

    private int xCoord;
    public int XCoord
    {
        get { return xCoord; }
        set { xCoord = value; }
    }

    private int yCoord;
    public int YCoord
    {
        get { return yCoord; }
        set { yCoord = value; }
    }

    /// <summary>
    /// The faction's properties are read immediately, so a null faction throws here; Type, Age,
    /// names, wealth and populations stay at their defaults until the caller sets them.
    /// </summary>
    public Settlement(Faction faction)
    {
        FactionName = faction.FactionName;
        FactionRefNumber = faction.FactionRefNumber;
        Race = faction.Race;
        // -1 marks an unplaced settlement; FinalizeWorld scans x and y from 0 upward, so such a
        // settlement is put on no tile.
        xCoord = -1;
        yCoord = -1;
    }
    
    private Faction.FactionRace race;
    public Faction.FactionRace Race
    {
        get { return race; }
        set { race = value; }
    }
}
