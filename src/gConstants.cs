/*
 * Holds game-wide enums and static settings: purchase identifiers and their store product ids,
 * server endpoints and keys, ad timing, and crystal and bless pack sizes. BuyList maps BuysEnum
 * values to store product ids. Only the first fifteen enum values have entries there, and
 * UIUnibillHideIfBuyed and UIUnibillLabel read product ids through it.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// None is first, so the default enum value 0 means no review purchase.
/// </summary>
public enum ReviewBuys
{
	None,
	rb_strongerBlessing_action,
	rb_pocket_boss_action,
    rb_unlockSkill
}

public enum BuysEnum
{
	buy_crystal_500,
    buy_crystal_1200,
    buy_crystal_2500,
    buy_crystal_6500,
    buy_crystal_14000,
    buy_bless_5,
    buy_bless_15,
    buy_bless_38,
    buy_bless_110,
    buy_bless_280,
    buy_multi_pack,
    buy_combo_subscript,
	buy_combo_forever,
    buy_infinityPomogator,
	buy_fixiMaster,
    buy_pocket_boss,
	buy_stronger_ads_banner,
	buy_AutomaticHelpsUpgrade,
    rb_AutomaticHelpsUpgrade
}

public enum PartEnum
{
	part10,
	part5,
	part0
}

/// <summary>
/// Explicit values 0 to 2 name screen sizes, e.g. x640y1136 for 640 by 1136.
/// </summary>
public enum ResolutionBack
{
    x640y1136 = 0,
    x750y1334 = 1,
    x640y960 = 2
}

public static class gConstants {
	public static string urlVersion = "http://api.gamestudio.example/fxclick/version/"; 
	public static string curVersion = "1.1"; 
	public static int curversionID = 110;

	public static string verFileName = "android.txt";

	public static string urlTimeServer = "http://api.gamestudio.example/common/entp/v03.php?";
	public static string soltTimeServer = "YOUR_TIME_SERVER_SALT";
	public static string urlPromoServer = "http://api.gamestudio.example/common/promo/v01.php?";
	public static string ProjectName = "FXCLK";
	public static string soltPromoServer = "YOUR_PROMO_SERVER_SALT";

	public static string FlurryAPIKey = "YOUR_FLURRY_API_KEY";
	public static string AppURL = "market://details?id=com.garvelix.Fixiclicker";
	public static string UserKey = "unicUserId";
    public static string UnityAnalyticsKey = "YOUR_UNITY_ANALYTICS_KEY";

	public static int ClicksToComboPanel = 500;

    public static int TimeBetweenAds = 2 * 60;
    public static string AppODealKey = "YOUR_APPODEAL_KEY";
	
	public static bool immediatelyDownloadNew = true;

    /// <summary>
    /// Values from buy_pocket_boss onward have no entry here, so any lookup for them through this
    /// map fails.
    /// </summary>
    public static Dictionary<BuysEnum, string> BuyList = new Dictionary<BuysEnum, string>()
    {
        {BuysEnum.buy_crystal_500, "com.garvelix.fixiclicker.tideesh_pack_1"},
        {BuysEnum.buy_crystal_1200, "com.garvelix.fixiclicker.tideesh_pack_2"},
        {BuysEnum.buy_crystal_2500, "com.garvelix.fixiclicker.tideesh_pack_3"},
        {BuysEnum.buy_crystal_6500, "com.garvelix.fixiclicker.tideesh_pack_4"},
        {BuysEnum.buy_crystal_14000, "com.garvelix.fixiclicker.tideesh_pack_5"},
        {BuysEnum.buy_bless_5, "com.garvelix.fixiclicker.tideesheffect_10"},
        {BuysEnum.buy_bless_15, "com.garvelix.fixiclicker.tideesheffect_30"},
        {BuysEnum.buy_bless_38, "com.garvelix.fixiclicker.tideesheffect_75"},
        {BuysEnum.buy_bless_110, "com.garvelix.fixiclicker.tideesheffect_220"},
        {BuysEnum.buy_bless_280, "com.garvelix.fixiclicker.tideesheffect_550"},
        {BuysEnum.buy_multi_pack, "com.garvelix.fixiclicker.multipack"},
        {BuysEnum.buy_combo_subscript, "com.garvelix.fixiclicker.combosubscript"},
        {BuysEnum.buy_combo_forever, "com.garvelix.fixiclicker.combo_forever"},
        {BuysEnum.buy_infinityPomogator, "com.garvelix.fixiclicker.infinitypomogator"},
        {BuysEnum.buy_fixiMaster, "com.garvelix.fixiclicker.fiximaster"}

	};

	public static float BaseCrystalCount = 250;
	public static List<float> CrysBuyCount = new List<float>()
	{
		1,
		2.4f,
		5.2f,
		13,
		28
	};
 
	/// <summary>
	/// Same numbers, in the same order, as those ending the five bless product ids in BuyList.
	/// </summary>
	public static List<int> BleesBuyCount = new List<int>()
	{
		10,
		30,
		75,
		220,
		550
	};

    public static string UnityAdsGameId = "YOUR_UNITY_ADS_GAME_ID";
}
