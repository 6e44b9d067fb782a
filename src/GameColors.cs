/*
 * Defines a fixed palette of named colors and a lookup table from each name to its RGBA value.
 * Callers pick a member of the Colors enum and read its Color32 from colorTable. Each enum member
 * has exactly one table entry, and every entry is fully opaque with alpha 255. The order of the
 * entries in the table does not matter because lookups go by key.
 */
using System.Collections;
using UnityEngine;

public static class GameColors  {
	/// <summary>
	/// Members are grouped by hue, and their declaration order sets their integer values, so
	/// inserting a member in the middle renumbers every later one. That matters for any code that
	/// stores or compares the numbers.
	/// </summary>
	public enum Colors {
		//greyscale
		Black,
		GreyVeryDark,
		GreyDark,
		GreyLight,
		GreyVeryLight,
		White,
		//brown
		Brown,
		BrownDark,
		BrownLight,
		BrownRed,
		BrownGreen,
		//tan
		Tan,
		TanWhite,
		TanYellow,
		//red
		Red,
		RedDark,
		RedLight,
		//pink
		Pink,
		//orange
		Orange,
		OrangeDark,
		OrangeRed,
		OrangeYellow,
		OrangeLight,
		//yellow
		Yellow,
		YellowGreen,
		YellowLight,
		//green
		Green,
		GreenVeryDark,
		GreenDark,
		GreenLight,
		GreenVeryLight,
		//cyan
		Cyan,
		CyanGreen,
		CyanBlue,
		CyanDark,
		CyanLight,
		//blue
		Blue,
		BlueDark,
		BlueLight,

		//magenta
		Magenta,
		MagentaRed,
		MagentaBlue,
		MagentaDark,
		MagentaLight,
		//purple
		Purple,
		PurpleDark,
		PurpleLight,
		//map specific
		OceanBlue,
		SeaBlue,
		LakeBlue,
		GrandRiverBlue,
		RiverBlue,
		CreekBlue,
		/// <summary>
		/// Has the same value as White, 255,255,255,255, yet it is a separate key, so the two can
		/// be changed apart.
		/// </summary>
		IceCapWhite,
		GlacialTerminus,
		GlacialBlue,
		TropicalBeach,
		RockyShore,
		BogYellowBrown,
		MarshYellowBrown,
		SwampGreen,
		GrasslandsGreen,
		SavannahTan,
		DesertTan,
		AridBadlands,
		ForestGreen,
		TempRainforestGreen,
		TropRainforestGreen,
	}
	/// <summary>
	/// Keys are boxed Colors values and values are boxed Color32, so a lookup returns object and
	/// has to be cast to Color32 before use. An unknown key gives null. A key repeated in the
	/// initializer would throw when the class first initializes, because Hashtable.Add rejects
	/// duplicates.
	/// </summary>
	public static Hashtable colorTable = new Hashtable ()
	{
		//base
		{Colors.OceanBlue, new Color32(1,17,59,255)},
		{Colors.SeaBlue, new Color32(0,31,112,255)},
		{Colors.LakeBlue, new Color32(0,40,143,255)},
		{Colors.GrandRiverBlue, new Color32(0,51,184,255)},
		{Colors.RiverBlue, new Color32(29,71,181,255)},
		{Colors.CreekBlue, new Color32(53,86,171,255)},
		{Colors.IceCapWhite, new Color32(255,255,255,255)},
		{Colors.GlacialTerminus, new Color32(191,209,255,255)},
		{Colors.GlacialBlue, new Color32(232,238,252,255)},
		{Colors.TropicalBeach, new Color32(255,251,201,255)},
		{Colors.RockyShore, new Color32(82,82,81,255)},
		{Colors.BogYellowBrown, new Color32(54,54,5,255)},
		{Colors.MarshYellowBrown, new Color32(115,115,28,255)},
		{Colors.SwampGreen, new Color32(47,61,26,255)},
		{Colors.GrasslandsGreen, new Color32(93,156,0,255)},
		{Colors.SavannahTan, new Color32(161,171,75,255)},
		{Colors.DesertTan, new Color32(181,174,119,255)},
		{Colors.AridBadlands, new Color32(122,68,39,255)},
		{Colors.ForestGreen, new Color32(30,138,0,255)},
		{Colors.TempRainforestGreen, new Color32(23,74,9,255)},
		{Colors.TropRainforestGreen, new Color32(5,43,10,255)},

		//greyscale
		{Colors.Black, new Color32(0,0,0,255)},
		{Colors.GreyVeryDark, new Color32(80,80,80,255)},
		{Colors.GreyDark, new Color32(130,130,130,255)},
		{Colors.GreyLight, new Color32(170,170,170,255)},
		{Colors.GreyVeryLight, new Color32(200,200,200,255)},
		{Colors.White, new Color32(255,255,255,255)},
		//brown
		{Colors.Brown, new Color32(128,64,15,255)},
		{Colors.BrownDark, new Color32(64,32,8,255)},
		{Colors.BrownLight, new Color32(154,96,52,255)},
		{Colors.BrownRed, new Color32(128,31,14,255)},
		{Colors.BrownGreen, new Color32(56,54,26,255)},
		//tan
		{Colors.Tan, new Color32(138,110,66,255)},
		{Colors.TanWhite, new Color32(224,189,132,255)},
		{Colors.TanYellow, new Color32(201,194,93,255)},
		//red
		{Colors.Red, new Color32(194,12,12,255)},
		{Colors.RedDark, new Color32(99,0,0,255)},
		{Colors.RedLight, new Color32(255,0,0,255)},
		//pink
		{Colors.Pink, new Color32(255,192,203,255)},
		//orange
		{Colors.Orange, new Color32(255,128,0,255)},
		{Colors.OrangeDark, new Color32(194, 77, 4, 255)},
		{Colors.OrangeRed, new Color32(255, 72, 0, 255)},
		{Colors.OrangeYellow, new Color32(255, 179, 0, 255)},
		{Colors.OrangeLight, new Color32(255, 164, 74, 255)},
		//yellow
		{Colors.Yellow, new Color32(255,225,0,255)},
		{Colors.YellowGreen, new Color32(229,255,0,255)},
		{Colors.YellowLight, new Color32(255,241,138,255)},
		//green
		{Colors.Green, new Color32(0,158,0,255)},
		{Colors.GreenVeryDark, new Color32(0,48,0,255)},
		{Colors.GreenDark, new Color32(0,110,0,255)},
		{Colors.GreenLight, new Color32(0,255,0,255)},
		{Colors.GreenVeryLight, new Color32(135,255,135,255)},
		//cyan
		{Colors.Cyan, new Color32(0,255,255,255)},
		{Colors.CyanBlue, new Color32(0,183,255,255)},
		{Colors.CyanGreen, new Color32(0, 255, 187, 255)},
		{Colors.CyanDark, new Color32(0,122,122,255)},
		{Colors.CyanLight, new Color32(133,255,255,255)},
		//blue
		{Colors.Blue, new Color32(0,0,255,255)},
		{Colors.BlueDark, new Color32(0,0,102,255)},
		{Colors.BlueLight, new Color32(82,82,255,255)},
		//magenta
		{Colors.Magenta, new Color32(255,0,255,255)},
		{Colors.MagentaRed, new Color32(255,0,183,255)},
		{Colors.MagentaBlue, new Color32(191,0,255,255)},
		{Colors.MagentaDark, new Color32(92,0,92,255)},
		{Colors.MagentaLight, new Color32(255,135,255,255)},
		//purple
		{Colors.Purple, new Color32(118,14,171,255)},
		{Colors.PurpleDark, new Color32(56,9,79,255)},
		{Colors.PurpleLight, new Color32(219,145,255,255)}
	};
}
