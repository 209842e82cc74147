/*
 * Buys levels of the selected talent with crystals and rewrites that talent's labels. BuyTalant
 * loops CountToBuy times over the static Father. A talent at level 0 is opened for the shared slot
 * price, which then doubles. Later levels are charged at the price Father.CheckCost computes. Each
 * level gained calls TalantActivateMath, which applies that talent's per-level step to a static
 * Game_Statistic field and saves it through ObscuredPrefs. After the loop the balance, level and
 * reset flag are saved, and TalantActivate fills the current and next-level texts from the same
 * fields; OnEnable runs TalantActivate two frames late.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class TalantBuy: MonoBehaviour
{
    /// <summary>
    /// Static, so every TalantBuy instance reads and changes the same selected talent.
    /// TalantActivate returns early when it is null, but BuyTalant and TalantActivateMath use it
    /// without a check.
    /// </summary>
    public static Talants		Father;
    public UILabel				CrystalValue;

    /// <summary>
    /// Cached once in Awake from the Game_Statistic component on Game_Statistic.Camera. It supplies
    /// the reset button, the DPS rechecks and the unit lists.
    /// </summary>
    Game_Statistic GS;

    /// <summary>
    /// Unity runs Awake before OnEnable on the same object, so GS is set before the delayed refresh
    /// can reach code that uses it.
    /// </summary>
    void Awake()
    {
        GS = Game_Statistic.Camera.GetComponent<Game_Statistic>();
    }

    /// <summary>
    /// Static batch size shared by all instances, default 1. BuyTalant tries this many levels per
    /// click, and CheckCost(CountToBuy) prices the next batch for the colour of the open text.
    /// </summary>
    public static int CountToBuy = 1;
    /// <summary>
    /// Purchase sounds chosen round-robin by CrystalNumber, which runs from 0 to 6, so indices up
    /// to 6 are played.
    /// </summary>
    public GameObject[] sound_crystal;
    /// <summary>
    /// Index of the next sound to play. After each play it advances 0, 1, … 6 and then wraps back
    /// to 0.
    /// </summary>
    public ObscuredInt CrystalNumber;
    /// <summary>
    /// Its UpdateView is called at the end of every BuyTalant, whether or not anything was bought.
    /// </summary>
    public UIButtonChangeXBuys uibcx;

    /// <summary>
    /// Runs on every enable, not only the first, so a panel that is shown again gets its labels
    /// rebuilt from the current stats.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(LateUpdateView());
    }

    /// <summary>
    /// Waits for two end-of-frame points before refreshing, so values set during the enabling frame
    /// and the next one are in place before the labels read them.
    /// </summary>
    IEnumerator LateUpdateView()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("AAAAAA");
        TalantActivate();
    }

    /// <summary>
    /// Each of the CountToBuy iterations takes at most one level. An iteration that hits the cap or
    /// can't afford the price spends nothing. bought records whether any level was taken, and it
    /// gates the single save-and-refresh block after the loop.
    /// </summary>
    public void BuyTalant()
    {
        bool bought = false;
        for (int i = 0; i < CountToBuy; i++)
        {
            // MaximumLevel 0 means no cap. With MaximumLevel 10 and Level 10 the iteration is
            // skipped; with MaximumLevel 0 it always goes on to the price check.
            if (Father.Level < Father.MaximumLevel || Father.MaximumLevel == 0)
            {
                // Level 0 means the talent is still closed. Opening it goes through the else
                // branch and the shared slot price, not the talent's own cost.
                if (Father.Level >= 1)
                {
                    // Recomputes TotalCost for a single level, so the check and the charge both use
                    // this level's price.
                    Father.CheckCost(1);
                    // Level is raised before TalantActivateMath, so talents that compute from the
                    // level, such as 13, see the new value. Saving and label updates for this
                    // branch are left to the block after the loop.
                    if (Game_Statistic.Crystal >= Father.TotalCost)
                    {
                        // The spent amount is added to UsedCrystal too, so the two change together
                        // by the same price.
                        Game_Statistic.Crystal -= Father.TotalCost;
                        Game_Statistic.UsedCrystal += Father.TotalCost;
                        Father.Level++;
                        bought = true;
                        TalantActivateMath();
                    }
                }
                else
                {
                    // Opening a slot. Unlike the level branch, it saves and updates labels at
                    // once. Afterwards Level is 1, so the remaining iterations of the same batch
                    // buy ordinary levels at CheckCost prices. Because bought is set, the block
                    // after the loop runs as well.
                    if (Game_Statistic.Crystal >= Game_Statistic.Talant_Cost_Slot)
                    {
                        bought = true;
                        // Once opened, the talent's button text switches to the localized upgrade
                        // label.
                        Father.Text_Open.text = Localization.Get("tal_upgrade");
                        Father.Level++;
                        Father.Text_Level.text = "" + Father.Level;
                        // The sprite is tinted white once the talent is open.
                        Father.GetComponent<Talants>().Talant_Sprite.color = Color.white;
                        Game_Statistic.Crystal -= Game_Statistic.Talant_Cost_Slot;
                        Game_Statistic.UsedCrystal += Game_Statistic.Talant_Cost_Slot;
                        // The format groups thousands with no decimals; in a culture with comma
                        // grouping, 1234567.8 shows as "1,234,568".
                        double cry = Game_Statistic.Crystal;
                        CrystalValue.text = "" + string.Format("{0:#,###0}", cry);
                        // A single static price is shared by all talents and doubles after each
                        // open: opens cost 100, 200, 400 in turn when it starts at 100. It is
                        // saved straight away so the doubled price outlasts a restart.
                        Game_Statistic.Talant_Cost_Slot = Game_Statistic.Talant_Cost_Slot * 2;
                        ObscuredPrefs.SetDouble("Talant_Cost_Slot", Game_Statistic.Talant_Cost_Slot);
                        ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
                        ObscuredPrefs.SetDouble("UsedCrystal", Game_Statistic.UsedCrystal);
                        // The level is stored per talent under a key built from Father.Number, for
                        // example "Talant_Lvl_7" for talent 7.
                        ObscuredPrefs.SetInt("Talant_Lvl_" + Father.Number, Father.Level);
                        TalantActivateMath();
                        // Plays the current sound, then advances the round-robin index.
                        sound_crystal[CrystalNumber].audio.Play();
                        if (CrystalNumber < 6)
                            CrystalNumber++;
                        else
                            CrystalNumber = 0;
                        // Compared with the price after doubling: green means the next slot can be
                        // opened with the crystals left now, red means it can't.
                        if (Game_Statistic.Crystal >= Game_Statistic.Talant_Cost_Slot)
                            Father.Text_Open.color = Color.green;
                        else
                            Father.Text_Open.color = Color.red;
                        // The first purchase of any kind turns the reset option on and saves the
                        // flag. After that the flag is true and this block is skipped.
                        if (!Game_Statistic.CanResetTalants)
                        {
                            Game_Statistic.CanResetTalants = true;
                            ObscuredPrefs.SetBool("CanResetTalants", true);
                            GS.ResetTalantsButton.collider.enabled = true;
                            GS.Text_Reset_Talants.color = Color.white;
                        }
                    }
                }
            }
        }

        // Runs once per batch, not once per level, so the save, sound, colour update and DPS
        // recheck happen a single time however many levels were bought.
        if (bought)
        {
            // Level and sprite are written again here because the level branch above does not
            // update them.
            Father.Text_Level.text = "" + Father.Level;
            Father.GetComponent<Talants>().Talant_Sprite.color = Color.white;
            CrystalValue.text = "" + string.Format("{0:#,###0}", DoubleToText.CheckNumber(Game_Statistic.Crystal));
            ObscuredPrefs.SetDouble("Crystal", Game_Statistic.Crystal);
            ObscuredPrefs.SetDouble("UsedCrystal", Game_Statistic.UsedCrystal);
            ObscuredPrefs.SetInt("Talant_Lvl_" + Father.Number, Father.Level);
            sound_crystal[CrystalNumber].audio.Play();
            if (CrystalNumber < 6)
                CrystalNumber++;
            else
                CrystalNumber = 0;
            // After the batch, TotalCost is recomputed for CountToBuy levels so the colour and the
            // displayed price match the next click.
            Father.CheckCost(CountToBuy);
            // With TotalCost priced for CountToBuy levels, green means the crystals cover the
            // whole next batch. With CountToBuy 10, green needs enough for all ten.
            if (Game_Statistic.Crystal >= Father.TotalCost)
                Father.Text_Open.color = Color.green;
            else
                Father.Text_Open.color = Color.red;
            // Same one-time unlock as in the slot branch, reached when the first purchase is an
            // ordinary level.
            if (!Game_Statistic.CanResetTalants)
            {
                Game_Statistic.CanResetTalants = true;
                ObscuredPrefs.SetBool("CanResetTalants", true);
                GS.ResetTalantsButton.collider.enabled = true;
                GS.Text_Reset_Talants.color = Color.white;
            }
            GS.DpsCheck(2);
        }
        // Runs even when nothing was bought, so after any click the texts and the multi-buy
        // control match the current state.
        TalantActivate();
        uibcx.UpdateView();
    }

    /// <summary>
    /// Each case writes two texts from Game_Statistic: the current bonus and what the next level
    /// would give. The next value uses the same step that TalantActivateMath adds, so the two
    /// switches must change together. Multipliers are stored as 1 plus the bonus and shown as
    /// (value - 1) * 100 rounded to a whole percent: Talant_1_number 1.15 shows "+15%" and next
    /// "+20%". A Number outside 1 to 26 leaves the texts as they are.
    /// </summary>
    public void TalantActivate()
    {
        // Without a selected talent there is nothing to show, so the refresh does nothing.
        if (Father == null)
        {
            return;
        }
        switch (Father.Number)
        {
            case 1:
                Debug.LogWarning("Case 1");

                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_1_number - 1) * 100f)) + "%";
                // MaximumLevel 0 means no cap, so a next value is always shown. Otherwise the
                // localized "Maximum" replaces it once Level equals the cap.
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_1_number + 0.05f - 1) * 100f)) + "%";
                }
                else
                {
                    Debug.LogWarning("Maximum " + Father.Level + " " + Father.MaximumLevel);
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 2:
                // Talent 2 rechecks Unit_1's DPS on every refresh, before it writes its labels.
                GS.DpsCheck(GS.Unit_1.gameObject);
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_2_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_2_number + 0.20f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 3:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_3_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    // Uses the same three tiers as case 3 in TalantActivateMath, so the preview
                    // shows the step the next purchase will add. 1.50 previews "+55%" with step
                    // 0.05, 2.40 previews "+144%" with step 0.04, and 3.00 previews "+203%" with
                    // step 0.03.
                    if (Game_Statistic.Talant_3_number < 2)
                    {
                        Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_3_number + 0.05f - 1) * 100f)) + "%";
                    }
                    else if (Game_Statistic.Talant_3_number < 2.8)
                    {
                        Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_3_number + 0.04f - 1) * 100f)) + "%";
                    }
                    else
                    {
                        Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_3_number + 0.03f - 1) * 100f)) + "%";
                    }
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 4:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_4_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_4_number + 0.2f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 5:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_5_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_5_number + 0.5f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 6:
                // Talent 6 is a raw percentage with no rounding or format string: 0.75 shows
                // "+0.75%" and its next value "+1%".
                Father.Text_CurrentLevelPercent.text = "+" + Game_Statistic.Talant_6_number + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + (Game_Statistic.Talant_6_number + 0.25f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 7:
                // Talent 7 is a flat amount with the localized seconds suffix, grouped by
                // thousands, and rises by 5 per level. Talents 19 to 24 below follow the same
                // pattern with a step of 2.
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_7_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_7_number + 5) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 8:
                // Before its labels, talent 8 redraws the bless view of every unit whose
                // BlessLevel is above 0. Units at level 0 are skipped.
                foreach (GameObject unit in GS.AllUnits)
                {
                    if (unit.GetComponent<Units>().BlessLevel > 0)
                    {
                        unit.GetComponent<Units>().ChangeBlessView();
                    }
                }
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_8_number) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_8_number + 2) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 9:
                // Talents 9, 15 and 18 lower their multiplier each level. (value - 1) * 100 is
                // negative and carries its own minus sign, so no "+" is added: 0.90 shows "-10%"
                // and next "-12%".
                Father.Text_CurrentLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_9_number - 1f) * 100f) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_9_number - 0.02f - 1) * 100f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 10:
                // At most one decimal place: 1.4 shows "+1.4%" and the next level "+1.6%".
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#.#}", Game_Statistic.Talant_10_number) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#.#}", Game_Statistic.Talant_10_number + 0.2f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 11:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_11_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_11_number + 0.2f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 12:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_12_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_12_number + 0.1f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 13:
                // The gold amount is cut to an int. The next level is previewed as five times the
                // current one, matching the 512 * 5^(Level-1) rule in TalantActivateMath: level 2
                // shows 2,560 and next 12,800.
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", (int)Game_Statistic.Talant_13_number) + Localization.Get("tal_gold");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", ((int)Game_Statistic.Talant_13_number * 5)) + Localization.Get("tal_gold");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 14:
                // "tal_mon" is a localized format string filled with the stored value minus 10.
                // Each level lowers the stored value by 1, so 15 shows 5 and next 4.
                Father.Text_CurrentLevelPercent.text = string.Format(Localization.Get("tal_mon"), Game_Statistic.Talant_14_number - 10f);
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = string.Format(Localization.Get("tal_mon"), Game_Statistic.Talant_14_number - 1f - 10f);
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 15:
                foreach (GameObject obj in GS.AllUnits)
                {
                    // Talent 15 rewrites the cost label of every unit in AllUnits as its Cost
                    // times the multiplier. A unit costing 1000 at 0.90 shows CheckNumber of 900.
                    // Unit_1's label is written again right after the loop.
                    obj.GetComponent<Units>().Text_Cost.text = DoubleToText.CheckNumber(obj.GetComponent<Units>().Cost * Game_Statistic.Talant_15_number);
                }
                GS.Unit_1.GetComponent<Units>().Text_Cost.text = DoubleToText.CheckNumber(GS.Unit_1.GetComponent<Units>().Cost * Game_Statistic.Talant_15_number);
                Father.Text_CurrentLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_15_number - 1f) * 100f) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_15_number - 0.02f - 1) * 100f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 16:
                // The crit stat label shows base crit damage times the multiplier with no
                // decimals: 10 with 1.30 shows "x13".
                GS.Stat_CritDamage.text = "x" + string.Format("{0:#,###0}", Game_Statistic.CritDamage * Game_Statistic.Talant_16_number);
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_16_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_16_number + 0.15f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 17:
                // Flat value rising by 1 per level, shown as a whole percent.
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_17_number) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_17_number + 1f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 18:
                Father.Text_CurrentLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_18_number - 1f) * 100f) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "" + System.Math.Round((Game_Statistic.Talant_18_number - 0.05f - 1f) * 100f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 19:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_19_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_19_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 20:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_20_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_20_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 21:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_21_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_21_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 22:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_22_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_22_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 23:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_23_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_23_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 24:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_24_number) + Localization.Get("tal_sec");
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", Game_Statistic.Talant_24_number + 2) + Localization.Get("tal_sec");
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 25:
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_25_number - 1f) * 100f)) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#,###0}", System.Math.Round((Game_Statistic.Talant_25_number + 0.3f - 1) * 100f)) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
            case 26:
                // Talent 26 stores a fraction that steps by 0.0001, so times 100 it moves in 0.01%
                // steps, shown with up to two decimals: 0.0005 shows "+0.05%" and next "+0.06%".
                Father.Text_CurrentLevelPercent.text = "+" + string.Format("{0:#0.##}", Game_Statistic.Talant_26_number * 100f) + "%";
                if ((Father.Level != Father.MaximumLevel || Father.MaximumLevel == 0))
                {
                    Father.Text_NextLevelPercent.text = "+" + string.Format("{0:#0.##}", (Game_Statistic.Talant_26_number + 0.0001f) * 100f) + "%";
                }
                else
                {
                    Father.Text_NextLevelPercent.text = Localization.Get("Maximum");
                }
                break;
        }
    }

    /// <summary>
    /// Applies one level's effect of the selected talent to its static field and saves it under
    /// "Talant_N_number". BuyTalant calls it once per level gained, after Level is raised; labels
    /// are left to TalantActivate. Most cases add or subtract a fixed step, so the stored value
    /// accumulates: three levels of talent 1 starting from 1.0 give 1.15.
    /// </summary>
    public void TalantActivateMath()
    {
        switch(Father.Number)
        {
            case 1:
                Game_Statistic.Talant_1_number += 0.05f;
                ObscuredPrefs.SetFloat("Talant_1_number", Game_Statistic.Talant_1_number);
                break;
            case 2:
                Game_Statistic.Talant_2_number += 0.2f;
                ObscuredPrefs.SetFloat("Talant_2_number", Game_Statistic.Talant_2_number);
                break;
            case 3:
                // The tier is chosen from the value before the step: below 2 adds 0.05, from 2 up
                // to 2.8 adds 0.04, and above that adds 0.03. So 1.98 becomes 2.03, and the next
                // level then adds 0.04.
                if (Game_Statistic.Talant_3_number < 2)
                {
                    Game_Statistic.Talant_3_number += 0.05f;
                }
                else if (Game_Statistic.Talant_3_number < 2.8)
                {
                    Game_Statistic.Talant_3_number += 0.04f;
                }
                else
                {
                    Game_Statistic.Talant_3_number += 0.03f;
                }
                ObscuredPrefs.SetFloat("Talant_3_number", Game_Statistic.Talant_3_number);
                break;
            case 4:
                Game_Statistic.Talant_4_number += 0.2f;
                // Talent 4 also copies its multiplier into the idle gold bonus field each level.
                Game_Statistic.Talant4_BonusGoldIdle = Game_Statistic.Talant_4_number;
                ObscuredPrefs.SetFloat("Talant_4_number", Game_Statistic.Talant_4_number);
                break;
            case 5:
                Game_Statistic.Talant_5_number += 0.5f;
                ObscuredPrefs.SetFloat("Talant_5_number", Game_Statistic.Talant_5_number);
                break;
            case 6:
                Game_Statistic.Talant_6_number += 0.25f;
                ObscuredPrefs.SetFloat("Talant_6_number", Game_Statistic.Talant_6_number);
                break;
            case 7:
                Game_Statistic.Talant_7_number += 5;
                ObscuredPrefs.SetFloat("Talant_7_number", Game_Statistic.Talant_7_number);
                break;
            case 8:
                Game_Statistic.Talant_8_number += 2;
                ObscuredPrefs.SetFloat("Talant_8_number", Game_Statistic.Talant_8_number);
                break;
            case 9:
                Game_Statistic.Talant_9_number -= 0.02f;
                ObscuredPrefs.SetFloat("Talant_9_number", Game_Statistic.Talant_9_number);
                break;
            case 10:
                Game_Statistic.Talant_10_number += 0.2f;
                ObscuredPrefs.SetFloat("Talant_10_number", Game_Statistic.Talant_10_number);
                // Talent 10's value is copied into Chanse_treasure each level, after saving.
                Game_Statistic.Chanse_treasure = Game_Statistic.Talant_10_number;
                break;
            case 11:
                Game_Statistic.Talant_11_number += 0.2f;
                // The value itself is always raised and saved. Only when Talant_idle_dps is set is
                // it copied into the idle DPS bonus, followed by a DPS recheck of AllUnits[1],
                // which needs at least two units in the list.
                if (Game_Statistic.Talant_idle_dps)
                {
                    Game_Statistic.Talant_11_BonusDPSIdle = Game_Statistic.Talant_11_number;
                    GS.DpsCheck(GS.AllUnits[1]);
                }
                ObscuredPrefs.SetFloat("Talant_11_number", Game_Statistic.Talant_11_number);
                break;
            case 12:
                Game_Statistic.Talant_12_number += 0.1f;
                ObscuredPrefs.SetFloat("Talant_12_number", Game_Statistic.Talant_12_number);
                break;
            case 13:
                // Not accumulated: recomputed from the already raised Level as 512 * 5^(Level-1).
                // Level 1 gives 512 and level 3 gives 12,800.
                int gold = 512;
                for (int z = 1; z < Father.Level; z++)
                {
                    gold = gold * 5;
                }
                Game_Statistic.Talant_13_number = gold;
                ObscuredPrefs.SetFloat ("Talant_13_number", Game_Statistic.Talant_13_number);
                break;
            case 14:
                Game_Statistic.Talant_14_number -= 1;
                ObscuredPrefs.SetFloat("Talant_14_number", Game_Statistic.Talant_14_number);
                // After the value drops by 1, the Control component on the camera is told through
                // BuyTalant14.
                Game_Statistic.Camera.GetComponent<Control>().BuyTalant14();
                break;
            case 15:
                Game_Statistic.Talant_15_number -= 0.02f;
                ObscuredPrefs.SetFloat("Talant_15_number", Game_Statistic.Talant_15_number);
                break;
            case 16:
                Game_Statistic.Talant_16_number += 0.15f;
                ObscuredPrefs.SetFloat("Talant_16_number", Game_Statistic.Talant_16_number);
                break;
            case 17:
                Game_Statistic.Talant_17_number += 1f;
                ObscuredPrefs.SetFloat("Talant_17_number", Game_Statistic.Talant_17_number);
                break;
            case 18:
                Game_Statistic.Talant_18_number -= 0.05f;
                ObscuredPrefs.SetFloat("Talant_18_number", Game_Statistic.Talant_18_number);
                break;
            case 19:
                Game_Statistic.Talant_19_number += 2;
                ObscuredPrefs.SetFloat("Talant_19_number", Game_Statistic.Talant_19_number);
                break;
            case 20:
                Game_Statistic.Talant_20_number += 2;
                ObscuredPrefs.SetFloat("Talant_20_number", Game_Statistic.Talant_20_number);
                break;
            case 21:
                Game_Statistic.Talant_21_number += 2;
                ObscuredPrefs.SetFloat("Talant_21_number", Game_Statistic.Talant_21_number);
                break;
            case 22:
                Game_Statistic.Talant_22_number += 2;
                ObscuredPrefs.SetFloat("Talant_22_number", Game_Statistic.Talant_22_number);
                break;
            case 23:
                Game_Statistic.Talant_23_number += 2;
                ObscuredPrefs.SetFloat("Talant_23_number", Game_Statistic.Talant_23_number);
                break;
            case 24:
                Game_Statistic.Talant_24_number += 2;
                ObscuredPrefs.SetFloat("Talant_24_number", Game_Statistic.Talant_24_number);
                break;
            case 25:
                Game_Statistic.Talant_25_number += 0.3f;
                ObscuredPrefs.SetFloat("Talant_25_number", Game_Statistic.Talant_25_number);
                break;
            case 26:
                // A step of 0.0001 per level, which TalantActivate shows as 0.01%.
                Game_Statistic.Talant_26_number += 0.0001f;
                ObscuredPrefs.SetFloat("Talant_26_number", Game_Statistic.Talant_26_number);
                break;
        }
    }
}
