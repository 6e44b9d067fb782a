using System;
using UnityEngine;

/**
 * @class Name Generator for Humans
 * @description Contains the rules for how to handle prefixes, suffixes and seed values. Also contain name choices for Humans
 */
public static class HumanGenerator
{
    /// <summary>
    /// Null until SeedRNG is called, so the generator has to be seeded before any name is drawn.
    /// </summary>
    private static System.Random HumanRNG;

    public static void SeedRNG(int seed)
    {
        HumanRNG = new System.Random(seed);
    }

    /// <summary>
    /// The name is prefix + core + suffix, a space, then the settlement word. The type argument is
    /// currently ignored.
    /// </summary>
    public static string GenerateSettlementName(Settlement.SettlementType type)
    {
        string prefix = "";
        string core = "";
        string suffix = "";
        string settlementExt = "";

        prefix = FetchPrefix();
        core = FetchCore();
        suffix = FetchSuffix();
        settlementExt = FetchSettlementType(); //eg City, village etc

        return prefix + core + suffix + " " + settlementExt;
    }

    private static string FetchSettlementType()
    {
        return "";
    }

    private static string FetchSuffix()
    {
        return "";
    }

    private static string FetchCore()
    {
        return "";
    }

    private static string FetchPrefix()
    {
        return "";
    }
}
