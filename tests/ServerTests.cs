/*
 * Runs the game against a GameServer on a free loopback port, with a time offset, so that each
 * restart looks like time spent away. Every StartWithServer call quits the running game, stops the
 * old server and starts a new one with the new offset. It then starts the game again on the same
 * save. The tests check the offline repairs and gold, the shortened skill reloads, the daily
 * master bonus and promo code rewards.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CodeStage.AntiCheat.ObscuredTypes;
using Xunit;

/// <summary>Offline reward and promo codes, against the game server stand-in on a free loopback port.</summary>
public class ServerTests : GameTest
{
    /// <summary>
    /// The current server is kept here so that the next start and the end of the test can stop it.
    /// </summary>
    GameServer server;
    string url;

    /// <summary>(Re)starts the server with a time offset and the game against it.</summary>
    void StartWithServer(long offset)
    {
        // Quitting first lets the game write its save before the server with the new offset is
        // started.
        if (Host != null) Run("quit");
        server?.Stop();
        // Binding to port 0 lets the OS pick a free port. The probe is stopped at once so that
        // GameServer can bind that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // The offset is given in seconds, as the tests show: 7200 stands for two hours away.
        server = new GameServer(port, offset, Path.Combine(AppContext.BaseDirectory, "promo.json"));
        url = "http://127.0.0.1:" + port + "/";
        Start(url);
    }

    [Fact]
    public void TimeAwayPaysTheOfflineRewardAndShortensReloads()
    {
        Save(("Level_Unit_2", 10), ("hide_2", false));
        StartWithServer(0);
        // Skill 2 is started before leaving so that its reload can be checked after the time away.
        Run("click Tab_Skills", "click Skill_2", "wait 31");
        double before = Game_Statistic.Gold;
        StartWithServer(7200);
        string repairs = Text("Panel_OfflineReward/Content/Repairs/Text");
        Assert.StartsWith("Repaired while you were away: ", repairs);
        // The prefix "Repaired while you were away: " is 30 characters long, so the count starts
        // at index 30.
        double count = double.Parse(repairs.Substring(30));
        double hp = double.Parse(EnemyStat.HP[Game_Statistic.LocationComplete]);
        // The expected repairs are seconds away × 50 / enemy HP, with ±10 seconds of slack for the
        // time spent starting up.
        Assert.InRange(count, Math.Round(7190 * 50 / hp), Math.Round(7210 * 50 / hp));
        double work = double.Parse(Text("Panel_OfflineReward/Content/Work/Text"), System.Globalization.NumberStyles.AllowThousands);
        // Each repair is expected to pay about 5 gold, give or take 5 for rounding.
        Assert.InRange(work, count * 5 - 5, count * 5 + 5);
        Assert.Equal(before + work, (double)Game_Statistic.Gold);
        // A negative timer means the two hours away used up the whole reload.
        Assert.True(Game_Statistic.Current_Timer_Skill_2 < 0);
        Run("click OfflineReward_Close");
        Assert.Null(Text("Panel_OfflineReward/Content/Repairs/Text"));
        server.Stop();
    }

    [Fact]
    public void NoRewardUnderSixMinutesAndOneRepairAnHourWithoutDamage()
    {
        StartWithServer(0);
        // 300 seconds is under six minutes, so no reward panel appears. Another 7200 seconds then
        // gives two repairs and 2 gold, even with no damage dealt.
        StartWithServer(300);
        Assert.Null(Text("Panel_OfflineReward/Content/Repairs/Text"));
        StartWithServer(300 + 7200);
        Assert.Equal("Repaired while you were away: 2", Text("Panel_OfflineReward/Content/Repairs/Text"));
        Assert.Equal(2.0, (double)Game_Statistic.Gold);
        server.Stop();
    }

    [Fact]
    public void MasterBonusComesOnceADay()
    {
        Save(("FixiMaster", true));
        StartWithServer(0);
        // 90000 seconds is over a day, so 10 bonus crystals are added to the starting 10. Coming
        // back 400 seconds later leaves 86400 − 400 = 86000 s, which is 23 h 53 min 20 s and is
        // shown as 23 h 53 min.
        StartWithServer(90000);
        Assert.Equal("20", Text("Top/Crystals"));
        Assert.Equal("1", Text("Top/FreeBless"));
        Assert.Equal("Master bonus: 10 crystals and 1 blessing", Text("Panel_OfflineReward/Content/MasterBonus/Text"));
        StartWithServer(90400);
        Assert.Equal("20", Text("Top/Crystals"));
        Assert.Equal("Master bonus in 23 h 53 min", Text("Panel_OfflineReward/Content/MasterAfter/Text"));
        server.Stop();
    }

    [Fact]
    public void PromoCodeCreditsItsRewardsAndTheEmptyOrPlaceholderCodeIsNotSent()
    {
        StartWithServer(0);
        // The first send has an empty input and the second is sent after typing nothing. A further
        // click must produce no output, showing that neither code was sent.
        Run("click Menu_Promo", "click Promo_Send", "type Promo_Input", "click Promo_Send");
        Assert.Equal("", Run("click Promo_Send"));
        // The 0.1-second wait gives the server reply time to arrive before the reward labels are
        // read.
        Run("type Promo_Input ALL-IN-ONE", "click Promo_Send", "wait 0.1");
        Assert.Equal("+500 gold", Text("Reward/Grid/AddGold/Text"));
        Assert.Equal("+10 crystals", Text("Reward/Grid/AddCrystal/Text"));
        Assert.Equal("+2 blessings", Text("Reward/Grid/AddBless/Text"));
        Assert.Equal("20", Text("Top/Crystals"));
        Assert.Equal(500.0, (double)Game_Statistic.Gold);
        Assert.Equal(2, ObscuredPrefs.GetInt("Free_Bless"));
        // An unknown code shows no reward line and leaves the crystals at 20.
        Run("click Promo_Close", "click Menu_Promo", "type Promo_Input NO-SUCH-CODE", "click Promo_Send", "wait 0.1");
        Assert.Null(Text("Reward/Grid/AddGold/Text"));
        Assert.Equal("20", Text("Top/Crystals"));
        server.Stop();
    }
}
