/*
 * Builds an endless track one piece at a time. Each instance of this component sits at the open
 * end of the laid track and waits until the character comes near. It then places one or more track
 * prefabs at its own position, spawns new copies of the Generator prefab where the track goes on,
 * and destroys itself. Start finds the character and the shared ZombieGodSc object,
 * SecondaryUpdate polls the distance, and Create runs once to choose the piece. The choice rests
 * on flags and counters kept in ZombieGodSc, so every generator reads and updates the same state
 * in the order the chain reaches it. Many branches only set RandomObj and a few flags, and a
 * shared tail at the end of Create turns these into the tile, the next generator and a random or
 * alternating mirror.
 */
using System;
using UnityEngine;

[Serializable]
public class GeneratorSc1 : MonoBehaviour
{
    public int GeneratorType;
    /// <summary>
    /// When true, the shared tail of Create spawns the next generator one tile step (20 units)
    /// along local right. Branches that place their own generator at another offset, or at a turn,
    /// leave it false so the track does not fork.
    /// </summary>
    private bool GenColl;
    /// <summary>
    /// Set before Create runs, so later SecondaryUpdate calls cannot build a second piece at the
    /// same spot; those calls repeat every 0.02 s until the object is gone.
    /// </summary>
    private bool Generated;
    private GameObject Character;
    /// <summary>
    /// Holds the roll that picks the piece. The ranges differ by branch, so its value means
    /// different things in the rock, temple, cave and side-hole code.
    /// </summary>
    private int RandomSeed;
    private int RandomTileSeed;
    /// <summary>
    /// Prefab the shared tail instantiates at this generator's position. It stays null when a
    /// branch places its pieces itself, and then the tail instantiates nothing.
    /// </summary>
    private Transform RandomObj;
    /// <summary>
    /// Allows the four-way mirror, on x and z, of the placed tile.
    /// </summary>
    private bool ObjectTile;
    /// <summary>
    /// Allows only a random mirror on z.
    /// </summary>
    private bool ObjectTileHorizontal;
    /// <summary>
    /// Mirrors on z by toggling ZombieGodSc.SideSwitch instead of rolling, so successive such
    /// pieces alternate sides.
    /// </summary>
    private bool ObjectTileHorizontalWSwitch;
    /// <summary>
    /// Holds the most recent Instantiate result. Because the tail reassigns it to the tile, the
    /// mirror steps act on the tile and not on a generator.
    /// </summary>
    private Transform InstObj;
    /// <summary>
    /// Shared state that every generator in the chain reads and writes.
    /// </summary>
    private ZombieGodSc ZombieGod;
    /// <summary>
    /// Read once in Start, so a later speed change does not widen the trigger distance of a
    /// generator that is already polling.
    /// </summary>
    private float CharSpeed;

    /// <summary>
    /// Prefab of this same generator; cloning it is how the track keeps extending.
    /// </summary>
    public Transform Generator;
    /// <summary>
    /// Track piece prefabs for the cave, rock and temple styles, with their turns, junctions, holes
    /// and section start pieces.
    /// </summary>
    public Transform CaveRoad;
    public Transform CaveRoadR;
    public Transform CaveRoadL;
    public Transform CaveRoadT;
    public Transform CaveRoadHole;
    public Transform CaveRoadSideHole;
    public Transform RockRoad;
    public Transform RockRoadR;
    public Transform RockRoadL;
    public Transform RockRoadT;
    public Transform RockRoadStart;
    public Transform RockHole;
    public Transform TampleRoad;
    public Transform TampleRoadL;
    public Transform TampleRoadR;
    public Transform TampleRoadT;
    public Transform TampleRoadSideHole;
    public Transform TampleRoadStart;
    public Transform SideHole2;
    public Transform SideHole3;
    public Transform SideHole4;
    public Transform JumpHole;

    /// <summary>
    /// Unity deserializes inspector values after the constructor runs, so a value saved on the
    /// prefab or scene instance replaces this default.
    /// </summary>
    public GeneratorSc1() => this.GeneratorType = 1;

    /// <summary>
    /// Both lookups go by object name. The code uses their results with no null check, so a
    /// MainZombie with CharacterControlerSc and a ZombieGod with ZombieGodSc must exist when this
    /// generator starts.
    /// </summary>
    public virtual void Start()
    {
        this.Character = GameObject.Find("MainZombie");
        this.ZombieGod = (ZombieGodSc) GameObject.Find("ZombieGod").GetComponent(typeof (ZombieGodSc));
        this.CharSpeed = ((CharacterControlerSc) this.Character.GetComponent(typeof (CharacterControlerSc))).Speed;
        // Polls on a fixed 0.02 s timer rather than every frame; with a delay of 0 the first check
        // runs at once.
        this.InvokeRepeating("SecondaryUpdate", 0f, 0.02f);
    }

    /// <summary>
    /// Called by the repeating invoke from Start. After the first build it does nothing.
    /// </summary>
    public virtual void SecondaryUpdate()
    {
        // Compares squared distance, so there is no square root. With CharSpeed 10 the limit is
        // 1000 + 2200 = 3200, a radius of about 56.6 units; with speed 0 it is 1000, about 31.6
        // units.
        if (!this.Generated && ((this.transform.position - this.Character.transform.position).sqrMagnitude < 1000 + CharSpeed * 220))
        {
            this.Generated = true;
            this.Create();
        }
    }

    /// <summary>
    /// Picks the piece from the first case that matches, in priority order: a pending rock section,
    /// a ready tutorial command, then, in the last branch, an active rock section, a pending or
    /// active temple section, a corner maze, side holes, a scripted obstacle run and finally
    /// ordinary cave road. Only that last group reaches the shared tail. Every path ends by
    /// destroying this generator, so each one builds exactly once.
    /// </summary>
    public virtual void Create()
    {
        // Opens a rock section. No tile goes at this position, and this path skips the shared
        // tail.
        if (this.ZombieGod.rockPending)
        {
            this.ZombieGod.rockPending = false;
            this.ZombieGod.rockActive = true;
            // The start piece is turned 180 degrees before it moves. Translate works in local
            // space, so for a generator rotated only about y, the -40 along its reversed right
            // axis lands it 40 units ahead along this generator's right axis. The next generator
            // goes 60 ahead.
            this.InstObj = (Transform) Instantiate(RockRoadStart, transform.position, transform.rotation);
            Vector3 angles = this.InstObj.eulerAngles;
            angles.y += 180f;
            this.InstObj.eulerAngles = angles;
            this.InstObj.Translate(Vector3.right * -40f);
            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
            // Marks this generator as the one placed by the rock opening; the shared tail names
            // the ordinary ones "Generator".
            this.InstObj.name = "Generator + Forced";
            this.InstObj.Translate(Vector3.right * 60f);
            this.GenColl = false;
        }
        else if (this.ZombieGod.Tutorial && this.ZombieGod.CommandReady && this.ZombieGod.Command > 4)
        {
            this.ZombieGod.CommandReady = false;
            if (this.ZombieGod.Command == 5)
            {
                this.RandomObj = CaveRoadL;
                this.ObjectTile = false;
                this.GenColl = false;
                // The turn tile goes here directly because this path skips the shared tail.
                // InstObj ends up holding the generator.
                this.InstObj = (Transform) Instantiate(RandomObj, transform.position, transform.rotation);
                this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                // Left-turn placement used throughout: the next generator moves 20 units along
                // local +z, then yaws -90 degrees, so its local right axis points along the old
                // +z, the way it was moved. Right turns use -z and +90.
                this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                Vector3 angles = this.InstObj.transform.eulerAngles;
                angles.y -= 90f;
                this.InstObj.transform.eulerAngles = angles;
            }
            else if (this.ZombieGod.Command == 6)
            {
                this.RandomObj = CaveRoadR;
                this.ObjectTile = false;
                this.GenColl = false;
                this.InstObj = (Transform) Instantiate(RandomObj, transform.position, transform.rotation);
                this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                Vector3 angles = this.InstObj.transform.eulerAngles;
                angles.y += 90f;
                this.InstObj.transform.eulerAngles = angles;
            }
        }
        else
        {
            if (this.ZombieGod.rockActive)
            {
                // rockPow drops by one for each straight rock tile picked on a roll of 4 or 5.
                // Once it is below 0 the section ends.
                if (this.ZombieGod.rockPow < 0)
                {
                    this.ZombieGod.rockActive = false;
                    this.RandomObj = RockRoadStart;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    // The end piece, RockRoadStart unrotated this time, is placed at this position
                    // by the shared tail through RandomObj. The mirror flags stay false, and
                    // GenColl is false, so only this generator 60 units ahead continues the track.
                    this.InstObj.Translate(Vector3.right * 60f);
                }
                else
                {
                    // Range with int bounds excludes the upper bound, so the roll is 4 through 8.
                    // A 4 or 5 gives a straight tile, 6 a right turn, 7 a left turn and 8 a T
                    // junction. Each turn falls back to a straight tile when its conditions fail.
                    this.RandomSeed = UnityEngine.Random.Range(4, 9);
                    if (this.RandomSeed == 1 || this.RandomSeed == 2 || (this.RandomSeed == 3 || this.RandomSeed == 4) || this.RandomSeed == 5)
                    {
                        // Straight rock tile. It counts toward RoadCount and uses up one unit of
                        // rockPow. The shared tail places it with a generator 20 ahead and a
                        // random four-way mirror.
                        ZombieGod.RoadCount = ZombieGod.RoadCount + 1;
                        this.ZombieGod.rockPow = this.ZombieGod.rockPow + -1;
                        this.RandomObj = RockRoad;
                        this.ObjectTile = true;
                        this.GenColl = true;
                    }
                    // The roll checks are separate ifs, not else-ifs, but RandomSeed does not
                    // change inside them, so only one matches a given roll.
                    if (RandomSeed == 6)
                    {
                        // A turn needs RoadCount above 5, so at least six counted tiles after the
                        // last turn reset it to 0. It also needs fewer than two turns in a row the
                        // same way. Taking it resets the opposite count, so right, right blocks a
                        // third right until a left turn happens.
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.RturnCount < 2)
                        {
                            this.RandomObj = RockRoadR;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.LturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            // The turn tile goes at this position through RandomObj in the shared
                            // tail, while the new generator is placed here. GenColl stays false,
                            // so no straight generator is added.
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y += 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            // Fallback when the right turn is not allowed: a straight rock tile
                            // that counts toward RoadCount but, unlike a roll of 4 or 5, does not
                            // use up rockPow.
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = RockRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 7)
                    {
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.LturnCount < 2)
                        {
                            this.RandomObj = RockRoadL;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.RturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y -= 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = RockRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 8)
                    {
                        // A T junction needs RoadCount above 5, no T already present and both turn
                        // counts below 2. It increments both turn counts and sets RoadCount to -2.
                        // RoadCount is shared, so its eight increments toward the next turn are
                        // counted across both branches together.
                        if (this.ZombieGod.RoadCount > 5 && !this.ZombieGod.TPresent && (this.ZombieGod.RturnCount < 2 && this.ZombieGod.LturnCount < 2))
                        {
                            this.RandomObj = RockRoadT;
                            this.ZombieGod.OnlyJumpSet();
                            this.ZombieGod.SimpleGenPend = true;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = -2;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -3;
                            this.ObjectTile = false;
                            this.GenColl = false;
                            // Blocks another T and, in the cave branch, all turns and the forced
                            // turn while it stays set. Create never clears it.
                            this.ZombieGod.TPresent = true;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 leftAngles = this.InstObj.transform.eulerAngles;
                            leftAngles.y -= 90f;
                            this.InstObj.transform.eulerAngles = leftAngles;
                            // Second generator, for the other branch. InstObj then refers to it
                            // until the shared tail overwrites it with the tile.
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 rightAngles = this.InstObj.transform.eulerAngles;
                            rightAngles.y += 90f;
                            this.InstObj.transform.eulerAngles = rightAngles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = RockRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                }
            }
            else if (this.ZombieGod.tamplePending)
            {
                // Enters a temple section: a cave tile goes here, the temple start 20 units ahead
                // and the next generator 40 ahead. RandomObj stays null and GenColl false, so the
                // shared tail adds nothing.
                this.ZombieGod.tamplePending = false;
                this.ZombieGod.templeActive = true;
                this.InstObj = (Transform) Instantiate(CaveRoad, transform.position, transform.rotation);
                this.InstObj = (Transform) Instantiate(TampleRoadStart, transform.position, transform.rotation);
                this.InstObj.Translate(Vector3.right * 20f);
                this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -3;
                this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                this.InstObj.Translate(Vector3.right * 40f);
            }
            else if (this.ZombieGod.templeActive)
            {
                // Leaves the temple once templePow is below 0. Unlike the rock exit, the start
                // piece moves 20 ahead first and only then turns 180 degrees, so the turn does not
                // change where it lands.
                if (this.ZombieGod.templePow < 0)
                {
                    this.ZombieGod.templeActive = false;
                    this.InstObj = (Transform) Instantiate(TampleRoad, transform.position, transform.rotation);
                    this.InstObj = (Transform) Instantiate(TampleRoadStart, transform.position, transform.rotation);
                    this.InstObj.Translate(Vector3.right * 20f);
                    Vector3 angles = this.InstObj.eulerAngles;
                    angles.y += 180f;
                    this.InstObj.eulerAngles = angles;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(Vector3.right * 40f);
                }
                else
                {
                    // Same 4 to 8 roll as in the rock section. Only rolls of 4 or 5 use up
                    // templePow, so the section's length counts straight pieces, not turns.
                    this.RandomSeed = UnityEngine.Random.Range(4, 9);
                    if (this.RandomSeed == 1 || this.RandomSeed == 2 || (this.RandomSeed == 3 || this.RandomSeed == 4) || this.RandomSeed == 5)
                    {
                        // Range(1, 8) yields 1 to 7, so a side-hole temple piece comes up on 2 of
                        // 7 rolls. Its generator goes 40 ahead instead of 20, and its side
                        // alternates through SideSwitch.
                        if (UnityEngine.Random.Range(1, 8) <= 2)
                        {
                            this.RandomObj = TampleRoadSideHole;
                            this.ObjectTile = false;
                            this.ObjectTileHorizontalWSwitch = true;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(Vector3.right * 40f);
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.ZombieGod.templePow = this.ZombieGod.templePow + -1;
                        }
                        else
                        {
                            // Plain temple tiles keep ObjectTile false, so unlike cave and rock
                            // straights they are never mirrored.
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.ZombieGod.templePow = this.ZombieGod.templePow + -1;
                            this.RandomObj = TampleRoad;
                            this.ObjectTile = false;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 6)
                    {
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.RturnCount < 2)
                        {
                            // Temple turns and junctions follow the same conditions, counters and
                            // generator placement as the rock ones, using the temple prefabs.
                            this.RandomObj = TampleRoadR;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.LturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y += 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = TampleRoad;
                            this.ObjectTile = false;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 7)
                    {
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.LturnCount < 2)
                        {
                            this.RandomObj = TampleRoadL;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.RturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y -= 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = TampleRoad;
                            this.ObjectTile = false;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 8)
                    {
                        if (this.ZombieGod.RoadCount > 5 && !this.ZombieGod.TPresent && (this.ZombieGod.RturnCount < 2 && this.ZombieGod.LturnCount < 2))
                        {
                            this.RandomObj = TampleRoadT;
                            this.ZombieGod.OnlyJumpSet();
                            this.ZombieGod.SimpleGenPend = true;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = -2;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -3;
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.ZombieGod.TPresent = true;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 leftAngles = this.InstObj.transform.eulerAngles;
                            leftAngles.y -= 90f;
                            this.InstObj.transform.eulerAngles = leftAngles;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 rightAngles = this.InstObj.transform.eulerAngles;
                            rightAngles.y += 90f;
                            this.InstObj.transform.eulerAngles = rightAngles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = TampleRoad;
                            this.ObjectTile = false;
                            this.GenColl = true;
                        }
                    }
                }
            }
            else if (this.ZombieGod.CornerMaze > 0 && !this.ZombieGod.TPresent)
            {
                // The first piece of a maze picks its direction against the recent turns: with
                // LturnCount 1 and RturnCount 0 it sets CornerSwitch, which selects a right
                // corner. The turn counts are updated only here, not for the maze corners that
                // follow.
                if (!this.ZombieGod.CornerFirstSpawn)
                {
                    this.ZombieGod.CornerFirstSpawn = true;
                    if (this.ZombieGod.LturnCount > this.ZombieGod.RturnCount)
                    {
                        this.ZombieGod.CornerSwitch = true;
                        this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                        this.ZombieGod.LturnCount = 0;
                    }
                    else
                    {
                        this.ZombieGod.CornerSwitch = false;
                        this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                        this.ZombieGod.RturnCount = 0;
                    }
                }
                // Range(1, 11) yields 1 to 10, so after a corner there is an even chance of one
                // straight cave tile. Clearing CornerSwitchR allows at most one straight between
                // corners.
                if (this.ZombieGod.CornerSwitchR && UnityEngine.Random.Range(1, 11) > 5)
                {
                    this.ZombieGod.CornerSwitchR = false;
                    ZombieGod.RoadCount = ZombieGod.RoadCount + 1;
                    this.RandomObj = CaveRoad;
                    this.ObjectTile = true;
                    this.GenColl = true;
                }
                else if (this.ZombieGod.CornerSwitch)
                {
                    // Each corner uses up one CornerMaze and flips CornerSwitch, so corners
                    // alternate. With CornerMaze 3 and a right start: right, maybe a straight,
                    // left, maybe a straight, right, and the maze is done. Both corners set
                    // CornerSwitchR to offer the optional straight next time.
                    this.ZombieGod.CornerMaze = this.ZombieGod.CornerMaze - 1;
                    this.ZombieGod.CornerSwitchR = true;
                    this.ZombieGod.CornerSwitch = false;
                    this.RandomObj = CaveRoadR;
                    this.ZombieGod.RoadCount = 0;
                    this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -1;
                    this.ObjectTile = false;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                    Vector3 angles = this.InstObj.transform.eulerAngles;
                    angles.y += 90f;
                    this.InstObj.transform.eulerAngles = angles;
                }
                else
                {
                    this.ZombieGod.CornerMaze = this.ZombieGod.CornerMaze - 1;
                    this.ZombieGod.CornerSwitchR = true;
                    this.ZombieGod.CornerSwitch = true;
                    this.RandomObj = CaveRoadL;
                    this.ZombieGod.RoadCount = 0;
                    this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -1;
                    this.ObjectTile = false;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                    Vector3 angles = this.InstObj.transform.eulerAngles;
                    angles.y -= 90f;
                    this.InstObj.transform.eulerAngles = angles;
                }
            }
            else if (this.ZombieGod.SideHole > 0)
            {
                // Range(1, 5) yields 1 to 4. Rolls 1 to 3 give hole pieces whose next generator
                // sits 40, 60 or 80 units ahead; a 4 gives a jump hole placed as an ordinary tile
                // with a generator 20 ahead. Each piece uses one SideHole whatever the roll.
                this.RandomSeed = UnityEngine.Random.Range(1, 5);
                this.ZombieGod.SideHole = this.ZombieGod.SideHole - 1;
                if (this.RandomSeed == 1)
                {
                    this.RandomObj = SideHole2;
                    // Hole pieces reset both counters to 0, so no rolled turn can follow until
                    // RoadCount climbs above 5 again.
                    this.ZombieGod.ObscticleCounter = 0;
                    this.ZombieGod.RoadCount = 0;
                    this.ObjectTile = false;
                    this.ObjectTileHorizontalWSwitch = true;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(Vector3.right * 40f);
                }
                else if (this.RandomSeed == 2)
                {
                    this.RandomObj = SideHole3;
                    this.ZombieGod.ObscticleCounter = 0;
                    this.ZombieGod.RoadCount = 0;
                    this.ObjectTile = false;
                    this.ObjectTileHorizontalWSwitch = true;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(Vector3.right * 60f);
                }
                else if (this.RandomSeed == 3)
                {
                    this.RandomObj = SideHole4;
                    this.ZombieGod.ObscticleCounter = 0;
                    this.ZombieGod.RoadCount = 0;
                    this.ObjectTile = false;
                    this.ObjectTileHorizontalWSwitch = true;
                    this.GenColl = false;
                    this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                    this.InstObj.Translate(Vector3.right * 80f);
                }
                else if (this.RandomSeed == 4)
                {
                    // The jump hole gets a random z mirror and, unlike the hole pieces, leaves
                    // RoadCount and ObscticleCounter unchanged.
                    this.RandomObj = JumpHole;
                    this.ObjectTileHorizontal = true;
                    this.GenColl = true;
                }
            }
            else if (this.ZombieGod.DDZpow > 0)
            {
                this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                // The tile is placed here directly and RandomObj stays null. The tail then adds
                // only the next generator and mirrors this CaveRoad, which InstObj still holds.
                this.InstObj = (Transform) Instantiate(CaveRoad, transform.position, transform.rotation);
                this.ObjectTile = true;
                this.GenColl = true;
                ((SecondGeneratorSc) this.InstObj.GetComponent(typeof (SecondGeneratorSc))).ForceObs = true;
                if (this.ZombieGod.DDZpow == 14 || this.ZombieGod.DDZpow == 8 || this.ZombieGod.DDZpow == 6)
                    ((SecondGeneratorSc) this.InstObj.GetComponent(typeof (SecondGeneratorSc))).NoObstikle = true;
                if (this.ZombieGod.DDZpow == 1 || this.ZombieGod.DDZpow == 5 || this.ZombieGod.DDZpow == 11)
                    ((SecondGeneratorSc) this.InstObj.GetComponent(typeof (SecondGeneratorSc))).ForceJump = true;
                else if (this.ZombieGod.DDZpow == 13 || this.ZombieGod.DDZpow == 3)
                    ((SecondGeneratorSc) this.InstObj.GetComponent(typeof (SecondGeneratorSc))).ForceBox = true;
                else if (this.ZombieGod.DDZpow == 7 || this.ZombieGod.DDZpow == 9)
                    ((SecondGeneratorSc) this.InstObj.GetComponent(typeof (SecondGeneratorSc))).ForceSlide = true;
                this.ZombieGod.DDZpow = this.ZombieGod.DDZpow - 1;
            }
            else
            {
                // Ordinary cave road. The piece is rolled while RoadCount is 8 or less, or at any
                // length while a T junction is present; past 8 a turn is forced.
                if (this.ZombieGod.RoadCount <= 8 || this.ZombieGod.TPresent)
                {
                    // Same 4 to 8 roll as in the rock section. Here turns and T junctions also
                    // need TPresent to be false, so while a T exists every roll gives a straight
                    // tile.
                    this.RandomSeed = UnityEngine.Random.Range(4, 9);
                    if (this.RandomSeed == 1 || this.RandomSeed == 2 || (this.RandomSeed == 3 || this.RandomSeed == 4) || this.RandomSeed == 5)
                    {
                        this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                        this.RandomObj = CaveRoad;
                        this.ObjectTile = true;
                        this.GenColl = true;
                    }
                    if (RandomSeed == 6)
                    {
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.RturnCount < 2 && !this.ZombieGod.TPresent)
                        {
                            this.RandomObj = CaveRoadR;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.LturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y += 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 7)
                    {
                        if (this.ZombieGod.RoadCount > 5 && this.ZombieGod.LturnCount < 2 && !this.ZombieGod.TPresent)
                        {
                            this.RandomObj = CaveRoadL;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.RturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y -= 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 8)
                    {
                        if (this.ZombieGod.RoadCount > 5 && !this.ZombieGod.TPresent && (this.ZombieGod.RturnCount < 2 && this.ZombieGod.LturnCount < 2))
                        {
                            this.RandomObj = CaveRoadT;
                            this.ZombieGod.OnlyJumpSet();
                            this.ZombieGod.SimpleGenPend = true;
                            this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = -2;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -3;
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.ZombieGod.TPresent = true;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                            Vector3 leftAngles = this.InstObj.transform.eulerAngles;
                            leftAngles.y -= 90f;
                            this.InstObj.transform.eulerAngles = leftAngles;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 rightAngles = this.InstObj.transform.eulerAngles;
                            rightAngles.y += 90f;
                            this.InstObj.transform.eulerAngles = rightAngles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 9)
                    {
                        if (this.ZombieGod.ObscticleCounter + this.ZombieGod.RunDifficulty > 2 && this.ZombieGod.RoadCount > 2)
                        {
                            this.RandomObj = CaveRoadHole;
                            this.ZombieGod.ObscticleCounter = 0;
                            this.ZombieGod.RoadCount = 0;
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(Vector3.right * 40f);
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                    if (RandomSeed == 10)
                    {
                        if (this.ZombieGod.ObscticleCounter + this.ZombieGod.RunDifficulty > 2 && this.ZombieGod.RoadCount > 2 && this.ZombieGod.SideRoadActive)
                        {
                            this.RandomObj = CaveRoadSideHole;
                            this.ZombieGod.ObscticleCounter = 0;
                            this.ZombieGod.RoadCount = 0;
                            this.ObjectTile = false;
                            this.ObjectTileHorizontal = true;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(Vector3.right * 40f);
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                }
                else
                {
                    // Forced turn once RoadCount passes 8. It goes left if there are fewer than
                    // two lefts in a row, else right if there are fewer than two rights, else
                    // another straight. RoadCount 9 with LturnCount 2 and RturnCount 0 gives a
                    // right turn.
                    if (this.ZombieGod.LturnCount < 2)
                    {
                        this.RandomObj = CaveRoadL;
                        this.ZombieGod.LturnCount = this.ZombieGod.LturnCount + 1;
                        this.ZombieGod.RoadCount = 0;
                        this.ZombieGod.RturnCount = 0;
                        this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                        this.ZombieGod.OnlyJumpSet();
                        this.ObjectTile = false;
                        this.GenColl = false;
                        this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                        this.InstObj.Translate(new Vector3(0.0f, 0.0f, 1f) * 20f);
                        Vector3 angles = this.InstObj.transform.eulerAngles;
                        angles.y -= 90f;
                        this.InstObj.transform.eulerAngles = angles;
                    }
                    else
                    {
                        if (this.ZombieGod.RturnCount < 2)
                        {
                            this.RandomObj = CaveRoadR;
                            this.ZombieGod.RturnCount = this.ZombieGod.RturnCount + 1;
                            this.ZombieGod.RoadCount = 0;
                            this.ZombieGod.LturnCount = 0;
                            this.ZombieGod.ObscticleCounter = this.ZombieGod.ObscticleCounter + -2;
                            this.ZombieGod.OnlyJumpSet();
                            this.ObjectTile = false;
                            this.GenColl = false;
                            this.InstObj = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                            this.InstObj.Translate(new Vector3(0.0f, 0.0f, -1f) * 20f);
                            Vector3 angles = this.InstObj.transform.eulerAngles;
                            angles.y += 90f;
                            this.InstObj.transform.eulerAngles = angles;
                        }
                        else
                        {
                            this.ZombieGod.RoadCount = this.ZombieGod.RoadCount + 1;
                            this.RandomObj = CaveRoad;
                            this.ObjectTile = true;
                            this.GenColl = true;
                        }
                    }
                }
            }
            // Shared tail. The next generator is kept out of InstObj, which ends up holding the
            // tile for the mirroring below.
            if (this.GenColl)
            {
                // 20 units is one tile step, the same distance the turns offset their generators
                // along z.
                Transform NextGenerator = (Transform) Instantiate(Generator, transform.position, transform.rotation);
                NextGenerator.Translate(Vector3.right * 20f);
                NextGenerator.name = "Generator";
            }
            // Unity's bool conversion of the reference is false for null, so branches that left
            // RandomObj unset place no tile here.
            if (RandomObj) this.InstObj = (Transform) Instantiate(RandomObj, transform.position, transform.rotation);
            if (this.ObjectTile)
            {
                // Range(0, 5) yields 0 to 4. A 0 keeps the prefab's own scale; 1 to 4 set a unit
                // scale with one of four sign pairs on x and z, mirroring the tile.
                this.RandomTileSeed = UnityEngine.Random.Range(0, 5);
                if (this.RandomTileSeed == 1)
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, 1f);
                if (this.RandomTileSeed == 2)
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, -1f);
                if (this.RandomTileSeed == 3)
                    this.InstObj.transform.localScale = new Vector3(-1f, 1f, 1f);
                if (this.RandomTileSeed == 4)
                    this.InstObj.transform.localScale = new Vector3(-1f, 1f, -1f);
            }
            if (this.ObjectTileHorizontal)
            {
                // Range(0, 3) yields 0 to 2. A 0 keeps the prefab scale, 1 sets unit scale and 2
                // mirrors along z.
                this.RandomTileSeed = UnityEngine.Random.Range(0, 3);
                if (this.RandomTileSeed == 1)
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, 1f);
                if (this.RandomTileSeed == 2)
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, -1f);
            }
            // SideSwitch lives in the shared ZombieGodSc, so the alternation carries across
            // generators: one such piece gets the z mirror, the next the plain scale, and so on.
            if (this.ObjectTileHorizontalWSwitch)
            {
                if (this.ZombieGod.SideSwitch)
                {
                    this.ZombieGod.SideSwitch = false;
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                else
                {
                    this.ZombieGod.SideSwitch = true;
                    this.InstObj.transform.localScale = new Vector3(1f, 1f, -1f);
                }
            }
        }
        // Every path through Create ends here. Unity removes the object at the end of the frame,
        // and the Generated flag already stops any further build from this instance.
        Destroy(this.gameObject);
    }
}
