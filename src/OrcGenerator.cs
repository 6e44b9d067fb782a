/*
 * Makes orc settlement names by joining a prefix, a core, a suffix, a space and a settlement
 * extension, in that order. It keeps a static random generator that SeedRNG replaces, plus three
 * static arrays of name fragments.
 */
using System;
using UnityEngine;

/**
 * @class Name Generator for Orks
 * @description Contains the rules for how to handle prefixes, suffixes and seed values. Also contain name choices for Orks
 */
public static class OrcGenerator
{
    /// <summary>
    /// The generator is shared by every call on the class. It is null until SeedRNG runs, and each
    /// SeedRNG call replaces it, so the random sequence restarts from the new seed.
    /// </summary>
    private static System.Random OrcRNG;

    public static void SeedRNG(int seed)
    {
        OrcRNG = new System.Random(seed);
    }

    /// <summary>
    /// A single space is always placed before the extension, whatever the other parts hold.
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

    /// <summary>
    /// Every non-empty entry ends in an apostrophe, so it joins a core with no separator, as in
    /// "Bolg'" followed by a core.
    /// </summary>
    private static string[] prefixArray = new string[]
    {
        "Aazh'", "Agh'", "Bolg'", "Buul'", "Cuz'", "Cuul'", "Dahz'", "Dhul'", "Fuuk'", "Faaz'", "Ghor'", "Guhl'", "Huug'", "Hol'", "Juz'", "Jok'", "Khoz'", "Kiil'", "Lugz'", "Loksh'", "Muur'", "Molg'", "Nhug'", "Naaz'", "Org'", "Orksha'", "Puzg'", "Puulv'", "Quug'", "Quuz'", "Raaz'", "Ragh'", "Scuur'", "Shaaz'", "Tork'", "Tuuz'", "Ug'", "Uzgh'", "Vazh'", "Vuul'", "Waahg'", "Wuuz'", "Xaaz'", "Xuul'", "Yorz'", "Yaz'", "Zorg'", "Zaaz'", ""
    };

    /// <summary>
    /// Forty core fragments with no leading or trailing separator, so they sit between a prefix and
    /// a suffix unchanged.
    /// </summary>
    private static string[] coreArray = new string[]
    {
        "Angozbah","Azbogurag","Brogurash","Buzghul","Culvglagash",
        "Corzguraak","Dholzgura","Dhongzboraz","Fhuzguul","Fhazmaarok",
        "Glaagzbul","Gutzslaav","Hanghuuz","Holzgamma","Jaazkila",
        "Juzmurkka","Lozgrazmar","Logborashz","Murkzguutr","Manglazzamar",
        "Nhoguurok","Nuukfumaz","Ozgumash","Orkasguulm","Phuuzgutz",
        "Plaazgorum","Quuzgorash","Quvolzash","Rahrgamaar","Rhuzguul",
        "Shazghuv","Szazshgolzh","Tuuzgromash","Tlogaaraz","Uzgurzbah",
        "Uzhblaak","Ygrozmahz","Yuzglukka","Zorglukka","Zaahglumaz"
    };

    /// <summary>
    /// Each entry begins with a space, so appending it after a core yields two words with no extra
    /// handling.
    /// </summary>
    private static string[] suffixArray = new string[]
    {
        " Akkaraz"," Azhaaz", " Bazakka", " Bluzgaam", " Cazhaak",
        " Cuulgukka", " Dhuzuul", " Dhangmaz", " Fangmaaz", " Fukuzagga",
        " Ghagzmaz", " Gorzuulku", " Hazamaar", " Huukazmag", " Jukkuzagga",
        " Jaazgamash", " Kluuzglamag", " Kangzbaszh", " Luggazburkka", " Luzkambaszh",
        " Murdazmar", " Mangslaszh", " Nhogzamar", " Nokkazmuuz", " Orgrazmoszh",
        " Orkuuztmar", " Pulzguuz", " Paanglaszh", " Quuzgalszh", " Qulzmaar",
        " Rhazguulmar", " Ruuzblaszh", " Szaghakkuul", " Surzagramaszh", " Tzukagramar",
        " Tuulghramaszh", " Ukazagguk", " Uggurazgamar", " Vuzkagamaszh", " Vorghuuzkuul",
        " Whaazgramaszh", " Whukuulzakka", " Xazgramaszh", " Xuulgukka", " Yhazgormar",
        " Yhulzakuula", " Zbuulahg", " Zuukalagmar"
    };
}
