/*
 * Computes the run score and awards one-time objectives stored as PlayerPrefs flags. Start loads
 * the saved totals and adds every objective's stored value to ScoreMult. FixedUpdate then copies
 * coins and distance from the runner each physics step, recomputes and displays the score, and
 * checks two objectives that need zero coins. CalcObjectives checks the daily and weekly challenge
 * records, then tests each remaining objective against the last FixedUpdate values, the runner's
 * counters and saved keys. Each objective that passes is flagged 1, handed through ObjSlotIcome to
 * AddObjSlot, and counted into FinaleScoreMult.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ObjectiveHolderSc : MonoBehaviour
{
    private ZombieGodSc ZombieGod;

    /// <summary>
    /// Holds Coins, Distance and the per-run counters read by FixedUpdate and CalcObjectives; Start
    /// must assign it before either runs.
    /// </summary>
    private CharacterControlerSc Character;

    /// <summary>
    /// Read by fixed position (indices up to 30), so it needs at least 31 entries, and each entry
    /// needs an ObjectiveSc component for its ObjectiveKey.
    /// </summary>
    public Transform[] ObjectiveArray;

    /// <summary>
    /// Starts at 10 from the constructor. Start adds each objective's stored value once, so
    /// objectives completed later do not raise it until the next Start.
    /// </summary>
    public int ScoreMult;

    /// <summary>
    /// When set, Start writes TotalRun plus the runner's current distance to "CpuHexRun" once, then
    /// clears the switch. This runs before TotalRun is loaded, so it adds to the inspector value.
    /// </summary>
    public bool testSave;

    /// <summary>
    /// When set, Start writes 0 to every objective's key before the multiplier is summed, so
    /// ScoreMult stays at its base.
    /// </summary>
    public bool testReset;

    /// <summary>
    /// Loaded in Start from "SystemLicEnv".
    /// </summary>
    public float TopScore;

    public float LocalScore;

    /// <summary>
    /// Loaded in Start from "CpuHexRun"; a missing key reads as 0.
    /// </summary>
    public float TotalRun;

    public float LocalRun;

    public int LocalCoin;

    /// <summary>
    /// Set whenever any objective or challenge check passes; it is never cleared here.
    /// </summary>
    public bool NewObj;

    /// <summary>
    /// Recomputed at the end of CalcObjectives, after that call's new flags are written, so it
    /// counts objectives completed during this run.
    /// </summary>
    public int FinaleScoreMult;

    private float FuncTimer;

    /// <summary>
    /// Handoff slot: each award sets it just before calling AddObjSlot, which consumes it and
    /// resets it to null.
    /// </summary>
    public Transform ObjSlotIcome;

    public Transform ObjSlot1;

    public Transform ObjSlot2;

    public Transform ObjSlot3;

    public int ObjSlotAdd;

    public TextMesh ScoreGui;

    /// <summary>
    /// Added to distance and coin value before the multiplier is applied.
    /// </summary>
    public int BonusScore;

    /// <summary>
    /// Collects the Transform of each objective awarded while this component exists, in award
    /// order.
    /// </summary>
    public UnityScript.Lang.Array CompletedObjectivesArray;

    /// <summary>
    /// Reloaded on every CalcObjectives call; rows are indexed by the stored challenge type
    /// numbers.
    /// </summary>
    private string[] ChallangeDatabaseLines;

    /// <summary>
    /// Read by the LB_1 check.
    /// </summary>
    public bool Fullbrain;

    /// <summary>
    /// Read by the LB_7 check.
    /// </summary>
    public bool HeadStartUsed;

    public ObjectiveHolderSc()
    {
        ScoreMult = 10;
        CompletedObjectivesArray = new UnityScript.Lang.Array();
    }

    public virtual void Start()
    {
        if (testSave)
        {
            // Runs before the lookups below, so it finds the runner itself.
            Character = (CharacterControlerSc) GameObject.Find("MainZombie").GetComponent(typeof (CharacterControlerSc));
            PlayerPrefs.SetFloat("CpuHexRun", TotalRun + Character.Distance);
            PlayerPrefs.Save();
            testSave = false;
        }
        if (testReset)
        {
            for (int i = 0, count = ObjectiveArray.Length; i < count; i++)
            {
                // If an entry lacks ObjectiveSc, the cast yields null and reading ObjectiveKey
                // throws.
                PlayerPrefs.SetInt(((ObjectiveSc) ObjectiveArray[i].GetComponent(typeof (ObjectiveSc))).ObjectiveKey, 0);
            }
            testReset = false;
        }
        ZombieGod = (ZombieGodSc) GameObject.Find("ZombieGod").GetComponent(typeof (ZombieGodSc));
        Character = (CharacterControlerSc) GameObject.Find("MainZombie").GetComponent(typeof (CharacterControlerSc));
        TotalRun = PlayerPrefs.GetFloat("CpuHexRun");
        TopScore = PlayerPrefs.GetFloat("SystemLicEnv");
        int index = 0;
        // Adds each stored objective value to the base of 10; with three objectives stored as 1,
        // ScoreMult becomes 13.
        for (int count = ObjectiveArray.Length; index < count; index++)
        {
            ScoreMult += PlayerPrefs.GetInt(((ObjectiveSc) ObjectiveArray[index].GetComponent(typeof (ObjectiveSc))).ObjectiveKey);
        }
    }

    public virtual void FixedUpdate()
    {
        // These copies are what CalcObjectives later reads, so its distance, coin and score checks
        // use the state from the last physics step.
        LocalCoin = Character.Coins;
        LocalRun = Character.Distance;
        // Coins are worth 5 distance each before multiplying: with ScoreMult 12, distance 300, 20
        // coins and no bonus, the score is 12 * (300 + 100) = 4800.
        LocalScore = ScoreMult * (LocalRun + LocalCoin * 5 + BonusScore);
        // Rounded up for display only; LocalScore keeps the fraction.
        ScoreGui.text = Mathf.Ceil(LocalScore).ToString();
        // Fires once the distance goes above 500 with no coins collected; the flag is written
        // first, so the check cannot fire again.
        if (PlayerPrefs.GetInt("LA_1") == 0 && !(LocalRun <= 500) && LocalCoin == 0)
        {
            PlayerPrefs.SetInt("LA_1", 1);
            NewObj = true;
            // Each award uses its own fixed slot in ObjectiveArray; changing the array order
            // changes which objective is shown.
            ObjSlotIcome = ObjectiveArray[4];
            AddObjSlot();
            NewObj = true;
        }
        // At distance 1001 with no coins, both this and the LA_1 check can fire in the same step.
        if (PlayerPrefs.GetInt("LA_2") == 0 && !(LocalRun <= 1000) && LocalCoin == 0)
        {
            PlayerPrefs.SetInt("LA_2", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[19];
            AddObjSlot();
            NewObj = true;
        }
    }

    public virtual bool TimeUpdate()
    {
        // Reads the stored timestamp string; the result depends on it parsing as a DateTime.
        DateTime dateTime = DateTime.Parse(PlayerPrefs.GetString("ChallengesLastTime"));
        // Subtracts the 12-hour window from the elapsed time: a timestamp 13 hours old leaves 1
        // hour and returns true, while exactly 12 hours leaves zero and returns false.
        TimeSpan timeSpan = DateTime.Now.Subtract(dateTime) - new TimeSpan(12, 0, 0);
        return timeSpan > new TimeSpan(0) ? true : false;
    }

    public virtual void CalcObjectives()
    {
        TextAsset textAsset = (TextAsset) Resources.Load("ChallangesData");
        // Each line of the text asset is one challenge row.
        ChallangeDatabaseLines = textAsset.text.Split('\n');
        if (TimeUpdate())
        {
            MonoBehaviour.print("asd");
            // Only checked after the 12-hour window; this branch sets NewObj but writes no flag.
            int day = PlayerPrefs.GetInt("ChallengesProgression");
            int dailyType = PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesTypeDay", day));
            int dailyTarget = PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesValueDay", day));
            // Splitting on both newline and comma strips a trailing newline from the last field;
            // field 1 is the challenge's key stem.
            string[] dailyFields = ChallangeDatabaseLines[dailyType].Split('\n', ',');
            // The progress key is the stem plus "Day": a stem of "Foo" reads "FooDay".
            int dailyProgress = PlayerPrefs.GetInt(RuntimeServices.op_Addition(dailyFields[1], "Day"));
            if (dailyProgress >= dailyTarget)
            {
                NewObj = true;
            }
        }
        // Covers weekly slots 1 to 3.
        for (int i = 1; i < 4; i++)
        {
            // Skips a slot with no type (0 or less) or one already marked complete.
            if (PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesTypeWeekly", i)) <= 0 || PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesCompleteWeekly", i)) != 0)
            {
                continue;
            }
            string[] weeklyFields = ChallangeDatabaseLines[PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesTypeWeekly", i))].Split('\n', ',');
            int weeklyTarget = PlayerPrefs.GetInt(RuntimeServices.op_Addition("ChallengesValueWeekly", i));
            // Same pattern as the daily key, with "Week" appended to the stem.
            int weeklyProgress = PlayerPrefs.GetInt(RuntimeServices.op_Addition(weeklyFields[1], "Week"));
            MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("asdasd ", weeklyProgress), "  "), weeklyTarget));
            if (weeklyProgress >= weeklyTarget)
            {
                NewObj = true;
            }
        }
        // A stored total of exactly 42194 does not pass; it must be strictly greater.
        if (PlayerPrefs.GetInt("GR_1") == 0 && PlayerPrefs.GetInt("Sta_GR") > 42194)
        {
            PlayerPrefs.SetInt("GR_1", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[26];
            AddObjSlot();
            NewObj = true;
        }
        // The negated form means strictly greater: a distance of exactly 500 fails. LR_2 to LR_4
        // use the same pattern with higher thresholds, so one long run can award several in one
        // call.
        if (PlayerPrefs.GetInt("LR_1") == 0 && !(LocalRun <= 500))
        {
            PlayerPrefs.SetInt("LR_1", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[0];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LR_2") == 0 && !(LocalRun <= 1500))
        {
            PlayerPrefs.SetInt("LR_2", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[3];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LR_3") == 0 && !(LocalRun <= 3000))
        {
            PlayerPrefs.SetInt("LR_3", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[17];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LR_4") == 0 && !(LocalRun <= 6000))
        {
            PlayerPrefs.SetInt("LR_4", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[24];
            AddObjSlot();
            NewObj = true;
        }
        // Coin thresholds are strict as well: exactly 100 coins does not award LP_1.
        if (PlayerPrefs.GetInt("LP_1") == 0 && LocalCoin > 100)
        {
            PlayerPrefs.SetInt("LP_1", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[1];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LP_2") == 0 && LocalCoin > 250)
        {
            PlayerPrefs.SetInt("LP_2", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[5];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LP_3") == 0 && LocalCoin > 500)
        {
            PlayerPrefs.SetInt("LP_3", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[9];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LP_4") == 0 && LocalCoin > 1000)
        {
            PlayerPrefs.SetInt("LP_4", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[22];
            AddObjSlot();
            NewObj = true;
        }
        // Uses the score from the last FixedUpdate, which already includes ScoreMult, so the score
        // thresholds scale with earned objectives.
        if (PlayerPrefs.GetInt("LS_1") == 0 && !(LocalScore <= 2))
        {
            PlayerPrefs.SetInt("LS_1", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[2];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_2") == 0 && !(LocalScore <= 50000))
        {
            PlayerPrefs.SetInt("LS_2", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[6];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_3") == 0 && !(LocalScore <= 100000))
        {
            PlayerPrefs.SetInt("LS_3", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[18];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_4") == 0 && !(LocalScore <= 250000))
        {
            PlayerPrefs.SetInt("LS_4", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[21];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_5") == 0 && !(LocalScore <= 1000000))
        {
            PlayerPrefs.SetInt("LS_5", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[27];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_6") == 0 && !(LocalScore <= 2500000))
        {
            PlayerPrefs.SetInt("LS_6", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[29];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LS_7") == 0 && !(LocalScore <= 5000000))
        {
            PlayerPrefs.SetInt("LS_7", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[30];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_1") == 0 && Fullbrain)
        {
            PlayerPrefs.SetInt("LB_1", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[7];
            AddObjSlot();
            NewObj = true;
        }
        // Needs all six Sk values at 1 or more; one missing key reads as 0 and blocks the award.
        if (PlayerPrefs.GetInt("LB_2") == 0 && PlayerPrefs.GetInt("Sk_4") >= 1 && PlayerPrefs.GetInt("Sk_5") >= 1 && PlayerPrefs.GetInt("Sk_6") >= 1 && PlayerPrefs.GetInt("Sk_1") >= 1 && PlayerPrefs.GetInt("Sk_2") >= 1 && PlayerPrefs.GetInt("Sk_3") >= 1)
        {
            PlayerPrefs.SetInt("LB_2", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[8];
            AddObjSlot();
            NewObj = true;
        }
        // These counters come from the runner's current state at the time of the call.
        if (PlayerPrefs.GetInt("LB_3") == 0 && Character.FishCollected >= 1)
        {
            PlayerPrefs.SetInt("LB_3", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[10];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_4") == 0 && Character.MaxSuperSpeedPothions > 40)
        {
            PlayerPrefs.SetInt("LB_4", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[11];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_5") == 0 && Character.Jumps > 50)
        {
            PlayerPrefs.SetInt("LB_5", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[12];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_6") == 0 && Character.GhostRiderPowUsed >= 3)
        {
            PlayerPrefs.SetInt("LB_6", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[13];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_7") == 0 && HeadStartUsed)
        {
            PlayerPrefs.SetInt("LB_7", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[14];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_8") == 0 && Character.ResurectionTimes >= 1)
        {
            PlayerPrefs.SetInt("LB_8", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[15];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_9") == 0 && Character.DeathGather >= 3)
        {
            PlayerPrefs.SetInt("LB_9", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[16];
            AddObjSlot();
            NewObj = true;
        }
        // Needs every Sk value to equal exactly 5; a value of 6 fails this check.
        if (PlayerPrefs.GetInt("LB_10") == 0 && PlayerPrefs.GetInt("Sk_4") == 5 && PlayerPrefs.GetInt("Sk_5") == 5 && PlayerPrefs.GetInt("Sk_6") == 5 && PlayerPrefs.GetInt("Sk_1") == 5 && PlayerPrefs.GetInt("Sk_2") == 5 && PlayerPrefs.GetInt("Sk_3") == 5)
        {
            PlayerPrefs.SetInt("LB_10", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[23];
            AddObjSlot();
            NewObj = true;
        }
        if (PlayerPrefs.GetInt("LB_11") == 0 && Character.ResurectionTimes >= 2)
        {
            PlayerPrefs.SetInt("LB_11", 1);
            NewObj = true;
            ObjSlotIcome = ObjectiveArray[20];
            AddObjSlot();
            NewObj = true;
        }
        // Counts Ch_1 through Ch_26 whose stored value is nonzero.
        if (PlayerPrefs.GetInt("GC_1") == 0)
        {
            int ownedCharacters = 0;
            if (PlayerPrefs.GetInt("Ch_1") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_2") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_3") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_4") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_5") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_6") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_7") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_8") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_9") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_10") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_11") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_12") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_13") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_14") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_15") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_16") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_17") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_18") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_19") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_20") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_21") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_22") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_23") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_24") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_25") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_26") != 0)
            {
                ownedCharacters++;
            }
            // Three or more owned characters award GC_1.
            if (ownedCharacters >= 3)
            {
                PlayerPrefs.SetInt("GC_1", 1);
                NewObj = true;
                ObjSlotIcome = ObjectiveArray[25];
                AddObjSlot();
                NewObj = true;
            }
        }
        // Recounts the same 26 keys independently of the GC_1 block.
        if (PlayerPrefs.GetInt("GC_2") == 0)
        {
            int ownedCharacters = 0;
            if (PlayerPrefs.GetInt("Ch_1") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_2") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_3") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_4") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_5") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_6") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_7") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_8") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_9") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_10") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_11") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_12") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_13") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_14") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_15") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_16") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_17") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_18") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_19") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_20") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_21") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_22") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_23") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_24") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_25") != 0)
            {
                ownedCharacters++;
            }
            if (PlayerPrefs.GetInt("Ch_26") != 0)
            {
                ownedCharacters++;
            }
            // Needs 17 or more of the 26.
            if (ownedCharacters >= 17)
            {
                PlayerPrefs.SetInt("GC_2", 1);
                NewObj = true;
                ObjSlotIcome = ObjectiveArray[28];
                AddObjSlot();
                NewObj = true;
            }
        }
        // Writes every flag set above to disk in one call.
        PlayerPrefs.Save();
        // Rebuilt from 10 plus every objective's stored value; with 5 objectives flagged 1, it
        // ends at 15.
        FinaleScoreMult = 10;
        int index = 0;
        for (int count = ObjectiveArray.Length; index < count; index++)
        {
            FinaleScoreMult += PlayerPrefs.GetInt(((ObjectiveSc) ObjectiveArray[index].GetComponent(typeof (ObjectiveSc))).ObjectiveKey);
        }
    }

    /// <summary>
    /// Appends the objective in ObjSlotIcome to the completed list and clears the slot; callers
    /// must set the slot immediately before calling, or null is appended.
    /// </summary>
    public virtual void AddObjSlot()
    {
        CompletedObjectivesArray.Add(ObjSlotIcome);
        ObjSlotIcome = null;
    }
}
