using System;
using UnityEngine;

public class SettlementGenerator : MonoBehaviour
{
    /// <summary>
    /// These are public fields, so values set in the Unity inspector replace these defaults. The
    /// d/e/h/o ones scale wealth by race and the a/m/y/n ones by age.
    /// </summary>
    public float dWealthModifier = 2f;
    public float eWealthModifier = 1.5f;
    public float hWealthModifier = 1f;
    public float oWealthModifier = 0.5f;
    public float aWealthModifier = 2f;
    public float mWealthModifier = 1.5f;
    public float yWealthModifier = 1f;
    public float nWealthModifier = 0.5f;

    private System.Random rng;

    //Sets the seed of the random number generator used for all settlements
    public void SeedSettlementGenerator(int seed)
    {
        // Every settlement draws from this one generator, so this must be called before
        // GenerateSettlement; until then rng is null. The same seed with the same calls in the
        // same order reproduces the same settlements.
        rng = new System.Random(seed);
    }

    /// <summary>
    /// The result is deterministic for a given seed and call order, because every random draw comes
    /// from rng.
    /// </summary>
    public Settlement GenerateSettlement(Faction faction, int refNum, Settlement.SettlementType type, Settlement.SettlementAge age)
    {

        //sets all the settlemnet contents from remainder of the following methods
        Settlement newSettlement        = new Settlement(faction);
        //simple contents
        newSettlement.SettlementRefNumber = refNum;
        // Type and Age must be assigned before the wealth, population and banner steps, because
        // those read them from the settlement. Race is also read from the settlement, so it must
        // already be set by the constructor.
        newSettlement.Type = type;
        newSettlement.Age = age;
        //more complex contents
        newSettlement.SettlementWealth  = GenerateRandomWealth(newSettlement);
        int[] generatedNumbers          = GenerateRandomPopulation(newSettlement);
        newSettlement.SAMPop            = generatedNumbers[0];
        newSettlement.SAFPop            = generatedNumbers[1];
        newSettlement.SYMPop            = generatedNumbers[2];
        newSettlement.SYFPop            = generatedNumbers[3];
        newSettlement.BannerPath        = SelectBannerSprite(newSettlement);
        // The name joins faction number, settlement number, age, race and type, for example
        // "3.12-Ancient Dwarven Capital".
        newSettlement.SettlementName    = newSettlement.FactionRefNumber+"."+newSettlement.SettlementRefNumber+"-"+newSettlement.Age+" "+newSettlement.Race.ToString()+" "+newSettlement.Type;

        return newSettlement;
    }

    //Selects the banner path of the settlement depending on the race and type of settlement that it is
    private string SelectBannerSprite(Settlement settlement)
    {
        string path = null;

        // The loop does not stop at the first match, so when several entries share a race and
        // type, the last one wins. If nothing matches, the path stays null.
        for(int i = 0; i < classes.Length; i++)
        {
            if(settlement.Race == classes[i].Race && settlement.Type == classes[i].Type)
            {
                path = classes[i].BannerPath;   
            }
        }

        return path;
    }

    public SettlementClass[] classes;

    /// <summary>
    /// The result holds adult males, adult females, young males and young females, in that order,
    /// matching the indices read in GenerateSettlement.
    /// </summary>
    private int[] GenerateRandomPopulation(Settlement settlement)
    {
        int[] popData = new int[4];

        int SAM = 0;
        int SAF = 0;
        int SYM = 0;
        int SYF = 0;

        switch (settlement.Type)
        {
            case Settlement.SettlementType.Capital:
                // The upper bound of rng.Next is exclusive, so adults fall in 50..99 and the young
                // in 10..19.
                SAM = rng.Next(50, 100);
                SAF = rng.Next(50, 100);
                SYM = rng.Next(10, 20);
                SYF = rng.Next(10, 20);
                break;

            case Settlement.SettlementType.City:
                SAM = rng.Next(50, 100);
                SAF = rng.Next(50, 100);
                SYM = rng.Next(10, 20);
                SYF = rng.Next(10, 20);
                break;

            case Settlement.SettlementType.Village:
                SAM = rng.Next(50, 100);
                SAF = rng.Next(50, 100);
                SYM = rng.Next(10, 20);
                SYF = rng.Next(10, 20);
                break;

            case Settlement.SettlementType.Outpost:
                SAM = rng.Next(50, 100);
                SAF = rng.Next(50, 100);
                SYM = rng.Next(10, 20);
                SYF = rng.Next(10, 20);
                break;

            default:
                // Next(1, 2) can only return 1, so an unknown type yields one adult of each sex
                // and no young.
                SAM = rng.Next(1, 2);
                SAF = rng.Next(1, 2);
                SYM = 0;
                SYF = 0;
                Debug.LogError("No settlement type was selected to generate wealth");
                break;
        }

        // Each stage rounds to a whole number before the next one multiplies. For example, 80
        // adults in a Mature settlement become 96, and an Elven race then turns that into 124.8,
        // which rounds to 125.
        switch (settlement.Age)
        {
            case Settlement.SettlementAge.Ancient:
                SAM = Mathf.RoundToInt(SAM * 1.0f);
                SAF = Mathf.RoundToInt(SAF * 1.0f);
                SYM = Mathf.RoundToInt(SYM * 1.2f);
                SYF = Mathf.RoundToInt(SYF * 1.2f);
                break;

            case Settlement.SettlementAge.Mature:
                SAM = Mathf.RoundToInt(SAM * 1.2f);
                SAF = Mathf.RoundToInt(SAF * 1.2f);
                SYM = Mathf.RoundToInt(SYM * 1.2f);
                SYF = Mathf.RoundToInt(SYF * 1.2f);
                break;

            case Settlement.SettlementAge.Young:
                SAM = Mathf.RoundToInt(SAM * 1.0f);
                SAF = Mathf.RoundToInt(SAF * 1.0f);
                SYM = Mathf.RoundToInt(SYM * 1.0f);
                SYF = Mathf.RoundToInt(SYF * 1.0f);
                break;

            case Settlement.SettlementAge.New:
                SAM = Mathf.RoundToInt(SAM * 0.8f);
                SAF = Mathf.RoundToInt(SAF * 0.8f);
                SYM = Mathf.RoundToInt(SYM * 0.4f);
                SYF = Mathf.RoundToInt(SYF * 0.4f);
                break;

            // An unknown age logs an error but leaves the counts from the type stage unchanged.
            default:
                Debug.LogError("No settlement age was selected to generate population");
                break;
        }

        switch (settlement.Race)
        {
            case Faction.FactionRace.Dwarven:
                SAM = Mathf.RoundToInt(SAM * 1.1f);
                SAF = Mathf.RoundToInt(SAF * 1.1f);
                SYM = Mathf.RoundToInt(SYM * 0.8f);
                SYF = Mathf.RoundToInt(SYF * 0.8f);
                break;

            case Faction.FactionRace.Elven:
                SAM = Mathf.RoundToInt(SAM * 1.3f);
                SAF = Mathf.RoundToInt(SAF * 1.3f);
                SYM = Mathf.RoundToInt(SYM * 0.7f);
                SYF = Mathf.RoundToInt(SYF * 0.7f);
                break;

            case Faction.FactionRace.Human:
                SAM = Mathf.RoundToInt(SAM * 1.0f);
                SAF = Mathf.RoundToInt(SAF * 1.0f);
                SYM = Mathf.RoundToInt(SYM * 1.0f);
                SYF = Mathf.RoundToInt(SYF * 1.0f);
                break;

            case Faction.FactionRace.Orcish:
                SAM = Mathf.RoundToInt(SAM * 1.5f);
                SAF = Mathf.RoundToInt(SAF * 1.5f);
                SYM = Mathf.RoundToInt(SYM * 2.0f);
                SYF = Mathf.RoundToInt(SYF * 2.0f);
                break;

            // An unknown race likewise leaves the counts as they are and only logs.
            default:
                Debug.LogError("No settlement race was selected to generate population");
                break;
        }

        popData[0] = SAM;
        popData[1] = SAF;
        popData[2] = SYM;
        popData[3] = SYF;
        return popData;
    }

    /// <summary>
    /// The final wealth is the type draw times the age modifier times the race modifier. With the
    /// defaults, an Ancient Dwarven capital gets 1,000,000..1,999,999 × 2 × 2, which is
    /// 4,000,000..7,999,996.
    /// </summary>
    private float GenerateRandomWealth(Settlement settlement)
    {
        float wealth = 0;

        //Allows for a selection a value based upon the settlement's type
        switch (settlement.Type)
        {
            case Settlement.SettlementType.Capital:

                //Wealth for a capital is generated from 1million to 2million

                wealth = rng.Next(1000000, 2000000);

                break;

            case Settlement.SettlementType.City:

                //Wealth for a city is generated from 500k to 1million

                wealth = rng.Next(500000, 1000000);

                break;

            case Settlement.SettlementType.Village:

                //Wealth for a village is generated from 50k to 500k

                wealth = rng.Next(50000, 500000);

                break;

            case Settlement.SettlementType.Outpost:

                //Wealth for a outpost is generated from 10k to 50k

                wealth = rng.Next(10000, 50000);

                break;

            default:
                // An unknown type gives zero wealth, and the multipliers that follow keep it at
                // zero.
                wealth = 0;
                Debug.LogError("No settlement type was selected to generate wealth");
                break;
        }

        //Allows for a selection of a value based upon the settlement's age
        switch (settlement.Age)
        {
            case Settlement.SettlementAge.Ancient:

                //Wealth for a settlement that is to have an ancient age is extremely abstract
                //As a result the wealth of the settlement is multiplied by x2 to demonstrate the abstract wealth
                //  of that of the settlement by comparison to the young and new settlements placing a greater favour
                //  in the ancient settlements allowing the possibility of making that of settlements like capitals rare.

                wealth *= aWealthModifier;

                break;

            case Settlement.SettlementAge.Mature:

                //Wealth for a settlement that is to have a mature age is extremely abstract
                //As a result the wealth of the settlement is multiplied by x1.5 to demonstrate the abstract wealth
                //  of that of the settlement by comparison to the young and new settlements placing a greater favour
                //  in the mature settlements allowing the possibility of making that of settlements like capitals rare.

                wealth *= mWealthModifier;

                break;

            case Settlement.SettlementAge.Young:

                //Wealth for a settlement that is to have a young age is extremely abstract
                //As a result the wealth of the settlement is multiplied by x1.0 to demonstrate the general abstract wealth
                //  of that of the settlement by comparison to the mature and ancient settlements.

                wealth *= yWealthModifier;

                break;

            case Settlement.SettlementAge.New:

                //Wealth for a settlement that is to have a new age is extremely abstract
                //As a result the wealth of the settlement is multiplied by x0.5 to demonstrate the abstract wealth
                //  of that of the settlement by comparison to the young and mature settlements for which the settlement
                //  would have an abstract wealth that is much lower despite having the same scale as that of the other settlements.

                wealth *= nWealthModifier;

                break;

            default:
                // Unlike population, an unknown age or race forces wealth to zero rather than
                // leaving it unchanged.
                wealth *= 0;
                Debug.LogError("No settlement age was selected to generate wealth");
                break;
        }

        //Allows for a selection of a value based upon the settlement's race
        switch (settlement.Race)
        {
            case Faction.FactionRace.Dwarven:

                //Wealth for a Dwarven settlement is extremely abstract

                //Dwarven generally represnet a more wealthy people being more dominate as miners
                //  and mining by comparison is the most profitable trade (at least in dnd)
                //As a result of this a Dwarven settlement has a much higher wealth standard than that of other races such as orcs
                //Demonstration of this is handled by an increase in wealth by x2 (aside of any other modifiers)
                wealth *= dWealthModifier;

                break;

            case Faction.FactionRace.Elven:

                //The wealth for Elven settlements follows the same principle of that of the Dwarven settlements but by a smaller margin

                //As elven settlement are represented as wealthy socities the Elven race has by comparison to other races a higher
                //  population wealth standard that of the orcs and humans but not that of the Dwarven.
                //As a result of this the wealth is increased by x1.5

                wealth *= eWealthModifier;

                break;

            case Faction.FactionRace.Human:

                //Humans are represented as a more irregular people with a greater range of moral and ethical views to that of most races.

                //As a result of this the humans capacity to live within wealthy and ethically grounded societies is equal to that of less
                //  ethically grounded societies

                //To represent this the multiplier on the generate value is set to be x1.0 to demonstrate that it has no impact on
                //  modifying the wealth value at such base.

                wealth *= hWealthModifier;

                break;

            case Faction.FactionRace.Orcish:

                //Orcs are a race that are represented as unorganised, brutal, and inexperienced at the integration of themselves into society.

                //As a result of this a poorer standard of society and wealth standards rather anciliary to the other races (expect maybe the humans
                //  in regards to class war.)

                //To represent this the wealth is multiplied (by x0.5)

                wealth *= oWealthModifier;

                break;

            default:
                // Zero here wipes out whatever the type and age stages produced.
                wealth *= 0;
                Debug.LogError("No settlement race was selected to generate wealth");
                break;
        }
        return wealth;
    }
}
