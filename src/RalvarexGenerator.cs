// Ralvarex Generator modified to work with 2D
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds a 2D level at runtime as a chain of terrain pieces laid end to end, each new piece
/// starting from the last vertex of the piece before it. Start fills shared GameInfo state when
/// progression is not yet initialized and picks cap and texture settings for the episode. It then
/// loads the episode's art, materials and marker objects, lays the start terrain, and places the
/// player (and the boss, when present) on that terrain's first collider point. Update adds one
/// piece per frame while the player, or in boss battles either car, is near the last generation
/// mark. Normal levels walk through BlockTypes in order. Endless levels reuse the first entry and
/// can delete old pieces while moving a roadblock forward. Update relies on target,
/// _createdTerrains and _lastTerrain2D, which Start sets up first.
/// </summary>
public class RalvarexGenerator : MonoBehaviour
{
    /// <summary>
    /// Backing field for the lazily found instance.
    /// </summary>
    private static RalvarexGenerator _instance = null;

    public static RalvarexGenerator instance
    {
        get
        {
            // The first access searches the scene and caches the result. Unity's null check also
            // reports a destroyed object as null, so a destroyed instance triggers a new search.
            if (_instance == null)
            {
                _instance = FindObjectOfType<RalvarexGenerator>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Start point handed to every builder call when there is no previous piece, and always to the
    /// start terrain builder.
    /// </summary>
    public const float OFFSET = 600; //600

    /// <summary>
    /// Read only when progression is not initialized. It indexes the base episode list as
    /// (int)CurrentEpisode - 1, so the enum value is treated as one-based there.
    /// </summary>
    public Enums.Episode CurrentEpisode;

    /// <summary>
    /// Gets the checkpoint. Checkpoint of this episode. From 1 to 3
    /// </summary>
    /// <value>The checkpoint.</value>
    public int Checkpoint { get; set; }

    /// <summary>
    /// The material used for the 3D representation of the terrain
    /// </summary>
    /// <value>The terrain2 d material.</value>
    public Material Terrain2DMaterial { get; set; }

    /// <summary>
    /// The material used for the 3D representation of the terrain cap
    /// </summary>
    /// <value>The terrain cap material.</value>
    public Material TerrainCapMaterial { get; set; }

    /// <summary>
    /// Player-tagged transform found in Start. Its parent is moved onto the start terrain, and its
    /// x position drives generation.
    /// </summary>
    private Transform target;

    /// <summary>
    /// Set only in boss battles. Update's boss branch reads its x position, so it must be non-null
    /// there.
    /// </summary>
    private Transform bossTarget;

    /// <summary>
    /// The Range attribute limits the Inspector slider to 1 through 7. The default is the top
    /// value.
    /// </summary>
    [Range(1, 7)]
    [Space(10)]
    public int SpeedUpgrades = 7;

    [Range(1, 7)]
    public int SpinUpgrades = 7;

    [Range(1, 7)]
    public int SuspensionUpgrades = 7;

    [Range(1, 7)]
    public int TireUpgrades = 7;

    public Enums.Vehicle Car;

    /// <summary>
    /// Copied into GameInfo.BossBattle only when progression is not initialized. Otherwise the
    /// value already in GameInfo decides the mode.
    /// </summary>
    [Space(10)]
    public bool BossBattle;

    #region Endless Stuff

    /// <summary>
    /// Copied into GameInfo.EndlessLevel under the same condition as BossBattle. Update reads the
    /// GameInfo copy, not this field.
    /// </summary>
    [Header("ENDLESS STUFF")]
    [Space(10)]
    public bool EndlessLevel;

    [Space(4)]
    public float FlameForwardSpeed = 0.5f;

    public float FlameReverseSpeed = 0.6f;

    public float FlameReverseTimer = 4f;

    public float FlameWaitTimer = 6f;

    [Space(4)]
    public bool SpawnClownjuice;

    public float ClownjuiceSpawnInterval = 20f;

    public float SpawnIntervalIncrease = 10f;

    public bool SpawnGem;

    public float FirstGemSpawningDistance = 200;

    public float GemSpawnDistance = 400;

    #endregion

    /// <summary>
    /// Checked only in the endless branch of Update. When set, pieces beyond ten are destroyed
    /// oldest first, one per frame.
    /// </summary>
    public bool DeletePastTerrains;

    [Space(10)]
    public TerrainBlock[] BlockTypes;

    /// <summary>
    /// Static, so it is shared by every instance. SetStartpoint adds to it with +=, and only
    /// OnDisable sets it back to zero.
    /// </summary>
    public static int Length;

    /// <summary>
    /// Copy of BlockTypes with a finish line or checkpoint block and then an empty block appended
    /// by Start.
    /// </summary>
    private List<TerrainBlock> BlockTypesList;

    /// <summary>
    /// Most recent piece. Its last vertex is where the next piece begins.
    /// </summary>
    private GameObject _lastTerrain2D;

    /// <summary>
    /// Found by name at the end of Start. Only the endless deletion code moves it.
    /// </summary>
    private Transform reverseRoadblock;

    private GameObject checkpoint;

    private GameObject startpoint;

    private GameObject bosspoint;

    private GameObject finishline;

    private GameObject destructibleObject;

    private GameObject level;

    /// <summary>
    /// Generation mark, starting at 0. Each created piece moves it 100 units further, and the new
    /// piece is instantiated at that x.
    /// </summary>
    private float _lastTargetPos;

    /// <summary>
    /// Index into BlockTypes. It only ever increases, in CreateNextTerrain2D.
    /// </summary>
    private int currentTerrainBlock;

    /// <summary>
    /// Pieces in creation order, so index 0 is always the oldest still alive.
    /// </summary>
    private List<GameObject> _createdTerrains;

    /// <summary>
    /// Component taken from the checkpoint instance in LoadObjects and passed to the checkpoint
    /// builder.
    /// </summary>
    private Checkpoint checkpointScript;

    /// <summary>
    /// Set per episode in Start and copied onto every piece. Episodes missing from that switch
    /// leave them at zero.
    /// </summary>
    private float capHeight, capOffset;

    private int textureSize, capTextureTiling, lower;

    private void Awake()
    {
        // Awake runs before Start, so Checkpoint is already set when Start copies it into
        // GameInfo.
        Checkpoint = BellariaUtils.ParseNumber(gameObject.name);
    }

    private void Start()
    {
        // Only in this case does the block write GameInfo from this component's fields. Otherwise
        // the values already in GameInfo are used as they stand.
        if (!PlayerProgression.Initialized)
        {
            // The digits of the object name, as Awake read them, so a clone's suffix is left out.
            GameInfo.CurrentCheckpoint = Checkpoint;

            if (!GameInfo.Tutorial)
            {
                GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(CurrentEpisode);

                if (!EndlessLevel)
                {
                    // Both indexes are one-based values shifted down by one. For example, an
                    // episode enum value of 2 with Checkpoint 3 reads episode index 1, checkpoint
                    // index 2. Endless levels skip this lookup.
                    GameInfo.CurrentCheckpointData = BellariaUtils.CreateBaseEpisodes()[(int)CurrentEpisode - 1].Checkpoints[Checkpoint - 1];
                }
            }
            else
            {
                // Tutorial runs use the Prologue episode data with an empty CheckpointData and
                // hide the object named "Reusable Token Stack".
                GameInfo.CurrentEpisodeData = BellariaUtils.CreateEpisode(Enums.Episode.Prologue);

                GameInfo.CurrentCheckpointData = new CheckpointData();

                GameObject.Find("Reusable Token Stack").SetActive(false);
            }

            GameInfo.BossBattle = BossBattle;

            GameInfo.EndlessLevel = EndlessLevel;
        }

        // Chooses the cap and texture settings that every terrain piece receives. Prologue and
        // NorvaVel also clear the camera background to transparent black. Escobar and Pyroland set
        // a fixed opaque colour.
        switch (GameInfo.CurrentEpisodeData.Code)
        {
            case Enums.Episode.Prologue:
            case Enums.Episode.NorvaVel:
                Camera.main.backgroundColor = new Color(0, 0, 0, 0);
                textureSize = 16;
                capHeight = 2f;
                capOffset = 0.25f;
                capTextureTiling = 48;
                break;

            case Enums.Episode.Hillbilly:
                textureSize = 8;
                capHeight = 12;
                capOffset = 5;
                capTextureTiling = 8;
                break;

            case Enums.Episode.Ghetto:
                textureSize = 8;
                capHeight = 2;
                capOffset = 0.5f;
                capTextureTiling = 24;
                break;

            case Enums.Episode.Scifi:
                textureSize = 8;
                capHeight = 8;
                capOffset = 4;
                capTextureTiling = 10;
                break;

            case Enums.Episode.Communism:
                textureSize = 8;
                capHeight = 12f;
                capOffset = 5f;
                capTextureTiling = 10;
                break;

            case Enums.Episode.Escobar:
            case Enums.Episode.Pyroland:
                Camera.main.backgroundColor = new Color(153f / 256f, 15f / 256f, 76f / 256f, 1);
                textureSize = 8;
                capHeight = 8;
                capOffset = 4;
                capTextureTiling = 10;
                break;
        }

        // A list allows the end blocks to be appended below. SetStartpoint writes it back into
        // BlockTypes.
        BlockTypesList = new List<TerrainBlock>(BlockTypes);

        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }

        if (GameInfo.BossBattle)
        {
            // The boss car is the AiCar component found under the object CreateBoss returns. Its
            // parent is the object moved into place further down.
            bossTarget = GameInit.instance.CreateBoss(GameInfo.CurrentEpisodeData.Code).GetComponentInChildren<AiCar>().transform;

            // A boss battle ends in a finish line block and other levels end in a checkpoint
            // block. Both are followed by the EmptyBlock added next.
            BlockTypesList.Add(new FinishLineBlock());
        }
        else
        {
            BlockTypesList.Add(new CheckpointBlock());
        }

        BlockTypesList.Add(new EmptyBlock());

        // Materials must be loaded before any piece is created, because each piece copies them.
        // LoadObjects supplies the startpoint and checkpointScript that SetStartpoint and the
        // checkpoint builder use.
        LoadGraphics();
        LoadObjects();

        _createdTerrains = new List<GameObject>();

        // On a fresh Start no piece exists yet, so SetStartpoint builds the first one and also
        // replaces BlockTypes with the extended list.
        if (_lastTerrain2D == null)
        {
            SetStartpoint();
        }
        else
        {
            CreateNextTerrain2D(Vector2.zero);
        }

        // Translate moves the player's parent by this amount from where it stands. The y part is 5
        // above the first collider point of the newest piece. Episode 5 uses x 57 instead of the
        // shared start offset.
        if (GameInfo.CurrentEpisode == 5)
        {
            target.parent.Translate(new Vector2(57, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y + 5));
        }
        else
        {
            target.parent.Translate(new Vector2(Constants.LEVEL_START_OFFSET, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y + 5));
        }

        SmoothCamera2D.instance.SetTarget(target);

        // The boss is moved to 5 below the same collider point, at x 33 in episode 5 and 44
        // otherwise.
        if (bossTarget != null)
        {
            if (GameInfo.CurrentEpisode == 5)
            {
                bossTarget.parent.Translate(new Vector2(33, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y - 5));
            }
            else
            {
                bossTarget.parent.Translate(new Vector2(44, _lastTerrain2D.GetComponent<EdgeCollider2D>().points[0].y - 5));
            }
        }

        // GameObject.Find matches by name and only finds active objects.
        reverseRoadblock = GameObject.Find("ReverseRoadBlock").transform;
    }

    private void Update()
    {
        // Three modes: endless generation with optional deletion, normal ordered generation, and
        // boss-battle generation that reacts to either car.
        if (GameInfo.EndlessLevel)
        {
            // Keeps the mark 200 units or more ahead of the player, with at most one piece per
            // frame. For example, with the player at x 50 the mark goes 0 to 100, 200, then 300,
            // and stops once 300 - 200 = 100 is no longer below 50.
            if (target.position.x > _lastTargetPos - 200)
            {
                _lastTargetPos += 100;

                // The endless path never changes currentTerrainBlock, so this guard stays true
                // while BlockTypes has entries.
                if (currentTerrainBlock < BlockTypes.Length)
                {
                    CreateNextEndlessTerrain2D(new Vector2(_lastTargetPos, 0));
                }
            }

            // to improve performance deletion of past terrains.
            if (_createdTerrains.Count > 10 && DeletePastTerrains)
            {
                // Because of the greater-than-ten test, deletion stops once ten pieces remain.
                Destroy(_createdTerrains[0]);
                _createdTerrains.RemoveAt(0);

                // The roadblock jumps to the origin of the second oldest remaining piece, then is
                // snapped vertically onto the terrain above it.
                if (reverseRoadblock != null)
                {
                    // set to new position
                    reverseRoadblock.position = _createdTerrains[1].transform.position;

                    // The collider is switched off so the upward rays cannot report the roadblock
                    // itself. It is switched back on in both outcomes below.
                    reverseRoadblock.collider2D.enabled = false;

                    // Raycast up to find current terrain
                    RaycastHit2D hit = Physics2D.Raycast(reverseRoadblock.transform.position, Vector2.up);
                    // First try: a single upward ray with no distance limit. A hit counts only if
                    // it is a terrain, matched by the default object name or the "terrain" tag. On
                    // a match the return ends this frame's Update early.
                    if (hit.collider != null)
                    {
                        if (hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain"))
                        {
                            reverseRoadblock.position = new Vector2(reverseRoadblock.position.x, hit.point.y);

                            if (reverseRoadblock.collider2D != null)
                            {
                                reverseRoadblock.collider2D.enabled = true;
                            }

                            return;
                        }
                    }

                    // Fallback: every hit within 2000 units upward. Each matching hit overwrites
                    // y, so the last matching entry in the array decides. If none match, the
                    // roadblock keeps the piece's y.
                    RaycastHit2D[] hits = Physics2D.RaycastAll(reverseRoadblock.transform.position, Vector2.up, 2000);
                    for (int i = 0; i < hits.Length; i++)
                    {
                        if (hits[i].collider.gameObject.name == "New Terrain2D" || hits[i].collider.CompareTag("terrain"))
                        {
                            reverseRoadblock.position = new Vector2(reverseRoadblock.position.x, hits[i].point.y);
                        }
                    }

                    if (reverseRoadblock.collider2D != null)
                    {
                        reverseRoadblock.collider2D.enabled = true;
                    }
                }
            }
        }
        else if (!GameInfo.BossBattle)
        {
            // Same 200-unit rule as the endless branch. Once currentTerrainBlock reaches the end
            // of BlockTypes, no further pieces are made.
            if (target.position.x > _lastTargetPos - 200)
            {
                _lastTargetPos += 100;

                if (currentTerrainBlock < BlockTypes.Length)
                {
                    CreateNextTerrain2D(new Vector2(_lastTargetPos, 0));
                }
            }
        }
        else if (target.position.x > _lastTargetPos - 100 || bossTarget.position.x > _lastTargetPos - 100)
        {
            _lastTargetPos += 100;

            if (currentTerrainBlock < BlockTypes.Length)
            {
                CreateNextTerrain2D(new Vector2(_lastTargetPos, 0));
            }
        }
    }

    /// <summary>
    /// Creates one endless piece at the given position and gives it the shared materials and cap
    /// settings. Its shape comes from the endless generator continuing from the previous piece's
    /// last vertex. The piece is then recorded and made current.
    /// </summary>
    private void CreateNextEndlessTerrain2D(Vector2 position)
    {
        // Create and setup new terrain
        GameObject newTerrain = TerrainEditor2D.InstantiateTerrain2D(position);

        TerrainEditor2D editorScript2D = newTerrain.GetComponent<TerrainEditor2D>();
        editorScript2D.MainMaterial = Terrain2DMaterial;
        editorScript2D.CapMaterial = TerrainCapMaterial;
        editorScript2D.CapHeight = capHeight;
        editorScript2D.CapOffset = capOffset;
        editorScript2D.CapTextureTiling = capTextureTiling;
        editorScript2D.TextureSize = textureSize;
        editorScript2D.CreateCap = true;

        // The cast throws InvalidCastException when the first block is not an
        // EndlessGeneratorMaster.
        EndlessGeneratorMaster endlessGenerator = (EndlessGeneratorMaster)BlockTypes[0];

        // _lastTerrain2D is never null here, because SetStartpoint runs first in Start.
        editorScript2D.EndlessTerrain(endlessGenerator, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());

        editorScript2D.UpdateCollider();
        _createdTerrains.Add(newTerrain);
        _lastTerrain2D = newTerrain;
        // The tag is what Update's roadblock raycasts accept as terrain.
        newTerrain.tag = "terrain";
    }

    /// <summary>
    /// Creates the next normal piece. It first moves past the current block if that block lacks
    /// room, then calls the builder that matches the block's runtime type, starting from the
    /// previous piece's last vertex or from OFFSET. The piece is then recorded and made current.
    /// </summary>
    private void CreateNextTerrain2D(Vector2 position)
    {
        // Create and setup new terrain
        GameObject newTerrain = TerrainEditor2D.InstantiateTerrain2D(position);

        TerrainEditor2D editorScript2D = newTerrain.GetComponent<TerrainEditor2D>();
        editorScript2D.MainMaterial = Terrain2DMaterial;
        editorScript2D.CapMaterial = TerrainCapMaterial;
        editorScript2D.CapHeight = capHeight;
        editorScript2D.CapOffset = capOffset;
        editorScript2D.CapTextureTiling = capTextureTiling;
        editorScript2D.TextureSize = textureSize;
        editorScript2D.CreateCap = true;

        // Possible danger of exception as last hillGenerator could have Count > Width

        if (BlockTypes[currentTerrainBlock].CurrentCount + 101 > BlockTypes[currentTerrainBlock].Width)
        {
            // The block is left behind when another 101 units would pass its Width. For example,
            // Width 500 with CurrentCount 400 gives 501 > 500. The index moves at most one step
            // per call, and Update's bound check keeps the read above inside the array.
            currentTerrainBlock++;
        }

        // After the step the index can equal the array length. Then no builder runs, but the new
        // object is still collider-updated, recorded and tagged below.
        if (currentTerrainBlock < BlockTypes.Length)
        {
            // Type tests are applied in this order, so a block matching more than one type takes
            // the first branch.
            if (BlockTypes[currentTerrainBlock] is HillGenerator2000)
            {
                HillGenerator2000 hillGenerator = (HillGenerator2000)BlockTypes[currentTerrainBlock];

                if (_lastTerrain2D != null)
                {
                    editorScript2D.HillTerrain(hillGenerator, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.HillTerrain(hillGenerator, OFFSET);
                }
            }
            else if (BlockTypes[currentTerrainBlock] is DrawnBlock)
            {
                DrawnBlock drawnBlock = (DrawnBlock)BlockTypes[currentTerrainBlock];
                if (_lastTerrain2D != null)
                {
                    editorScript2D.Terrain2D(drawnBlock, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.Terrain2D(drawnBlock, OFFSET);
                }
            }
            else if (BlockTypes[currentTerrainBlock] is CheckpointBlock)
            {
                if (_lastTerrain2D != null)
                {
                    editorScript2D.Checkpoint(checkpointScript, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.Checkpoint(checkpointScript, OFFSET);
                }
            }
            else if (BlockTypes[currentTerrainBlock] is BosspointBlock)
            {
                if (_lastTerrain2D != null)
                {
                    editorScript2D.Bosspoint(_lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.Bosspoint(OFFSET);
                }
            }
            else if (BlockTypes[currentTerrainBlock] is FinishLineBlock)
            {
                if (_lastTerrain2D != null)
                {
                    editorScript2D.FinishLine(finishline, _lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.FinishLine(finishline, OFFSET);
                }
            }
            else if (BlockTypes[currentTerrainBlock] is EmptyBlock)
            {
                if (_lastTerrain2D != null)
                {
                    editorScript2D.EmptyBlock(_lastTerrain2D.GetComponent<TerrainEditor2D>().GetLastVertexPoint());
                }
                else
                {
                    editorScript2D.EmptyBlock(OFFSET);
                }
            }
        }

        // Every call ends here, whatever branch ran, so the new piece always becomes the one the
        // next call extends.
        editorScript2D.UpdateCollider();
        _createdTerrains.Add(newTerrain);
        _lastTerrain2D = newTerrain;
        newTerrain.tag = "terrain";
    }

    /// <summary>
    /// Gets the episode's art prefabs and materials. They come from EpisodeManager when
    /// LauncherManager exists and uses asset bundles, and from Resources folders otherwise. Every
    /// art prefab is instantiated, some parallax layers are adjusted for the current checkpoint,
    /// and the road and cap materials are picked by name.
    /// </summary>
    private void LoadGraphics()
    {
        GameObject[] loadingTerrains;
        Material[] terrainMaterials;

        if (LauncherManager.Instance != null && LauncherManager.Instance.useAssetBundle)
        {
            // The bundle path casts GameInfo.CurrentEpisode to the enum, while the Resources path
            // switches on CurrentEpisodeData.Code.
            loadingTerrains = EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).art;
            terrainMaterials = EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).GetMaterials();
        }
        else
        {
            switch (GameInfo.CurrentEpisodeData.Code)
            {
                case Enums.Episode.Prologue:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Prologue/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Prologue/Materials");
                    break;

                case Enums.Episode.Hillbilly:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Hillbilly/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Hillbilly/Materials");
                    break;

                case Enums.Episode.Ghetto:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Ghetto/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Ghetto/Materials");
                    break;

                case Enums.Episode.Scifi:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Scifi/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Scifi/Materials");
                    break;

                case Enums.Episode.Communism:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Communism/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Communism/Materials");
                    break;

                case Enums.Episode.Escobar:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Escobar/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Escobar/Materials");
                    break;

                // NorvaVel reuses the Prologue art and materials.
                case Enums.Episode.NorvaVel:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Prologue/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Prologue/Materials");
                    break;

                case Enums.Episode.Pyroland:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Pyroland/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Pyroland/Materials");
                    break;

                // Any episode code not listed falls back to the Hillbilly art and materials.
                default:
                    loadingTerrains = Resources.LoadAll<GameObject>("Episodes/Hillbilly/Art");
                    terrainMaterials = Resources.LoadAll<Material>("Episodes/Hillbilly/Materials");
                    break;
            }
        }

        // Each prefab is instantiated at its own stored position and rotation.
        foreach (GameObject go in loadingTerrains)
        {
            GameObject goInstance = Instantiate(go) as GameObject;

            switch (GameInfo.CurrentEpisodeData.Code)
            {
                case Enums.Episode.Hillbilly:
                    if (goInstance.name.Contains("Parallax Front"))
                    {
                        // Shift of -2.5 per checkpoint after the first. For example, checkpoint 3
                        // gives (3 - 1) * -2.5 = -5.
                        goInstance.GetComponent<ParallaxObject>().OffSet = (GameInfo.CurrentCheckpoint - 1) * -2.5f;
                    }
                    break;

                case Enums.Episode.Scifi:
                    if (goInstance.name.Contains("Loop Background"))
                    {
                        // Checkpoint 2 gets a fixed -40. Others step by -10, so checkpoint 1 gives
                        // 0 and checkpoint 3 gives -20.
                        if (GameInfo.CurrentCheckpoint == 2)
                        {
                            goInstance.GetComponent<ParallaxObject>().OffSet = -40f;
                        }
                        else
                        {
                            goInstance.GetComponent<ParallaxObject>().OffSet = (GameInfo.CurrentCheckpoint - 1) * -10f;
                        }
                    }
                    break;

                case Enums.Episode.NorvaVel:
                    if (goInstance.name.Contains("Parallax Bottom"))
                    {
                        // NorvaVel hides any art whose name contains "Parallax Bottom".
                        goInstance.SetActive(false);
                    }
                    break;

                default:
                    break;
            }
        }

        // Contains is case-sensitive. A name holding both words counts as cap, and when several
        // materials match, the last one in the array wins. A material matching neither word is
        // ignored.
        foreach (Material m in terrainMaterials)
        {
            if (m.name.Contains("cap"))
            {
                TerrainCapMaterial = m;
            }
            else if (m.name.Contains("road"))
            {
                Terrain2DMaterial = m;
            }
        }
    }

    /// <summary>
    /// Instantiates the start point, checkpoint and finish line for the episode, plus the milestone
    /// in endless mode. It renames them and fills the start sign's text. It also numbers the
    /// checkpoint one past the current one.
    /// </summary>
    private void LoadObjects()
    {
        if (LauncherManager.Instance != null && LauncherManager.Instance.useAssetBundle)
        {
            // The bundle path instantiates these objects at the prefabs' own positions.
            checkpoint = Instantiate(EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).checkPoint) as GameObject;
            finishline = Instantiate(EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).finishLine) as GameObject;

            // Special for endless mode
            if (GameInfo.EndlessLevel)
            {
                startpoint = Instantiate(EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).startPointEndless) as GameObject;

                // Episode number 1 takes the milestone from the Hillbilly folder, and every other
                // episode from the Ghetto folder.
                if (GameInfo.CurrentEpisode == 1)
                {
                    Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/EndlessMilestone"), new Vector3(0, 1000), Quaternion.identity);
                }
                else
                {
                    Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/EndlessMilestone"), new Vector3(0, 1000), Quaternion.identity);
                }
            }
            else
            {
                startpoint = Instantiate(EpisodeManager.Instance.GetEpisodePrefab((Enums.Episode)GameInfo.CurrentEpisode).startPoint) as GameObject;
            }
        }
        else
        {
            switch (GameInfo.CurrentEpisodeData.Code)
            {
                case Enums.Episode.Prologue:
                    // Prologue and Hillbilly start points are placed at (0, 1000). The remaining
                    // episodes use the prefab's own position.
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Prologue/Objects/Startpoint"), new Vector3(0, 1000), Quaternion.identity) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Prologue/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Prologue/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Hillbilly:
                    if (GameInfo.EndlessLevel)
                    {
                        startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/Startpoint Endless"), new Vector3(0, 1000), Quaternion.identity) as GameObject;

                        Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/EndlessMilestone"), new Vector3(0, 1000), Quaternion.identity);
                    }
                    else
                    {
                        startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/Startpoint"), new Vector3(0, 1000), Quaternion.identity) as GameObject;
                    }

                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Hillbilly/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Ghetto:
                    if (GameInfo.EndlessLevel)
                    {
                        // Ghetto's endless start uses the same Startpoint prefab as its normal
                        // levels and differs only by the milestone.
                        startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/Startpoint")) as GameObject;

                        Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/EndlessMilestone"), new Vector3(0, 1000), Quaternion.identity);
                    }
                    else
                    {
                        startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/Startpoint")) as GameObject;
                    }

                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Ghetto/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Scifi:
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Scifi/Objects/Startpoint")) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Scifi/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Scifi/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Communism:
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Communism/Objects/Startpoint")) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Communism/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Communism/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Escobar:
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Escobar/Objects/Startpoint")) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Escobar/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Escobar/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.NorvaVel:
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/NorvaVel/Objects/Startpoint")) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/NorvaVel/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/NorvaVel/Objects/FinishLine")) as GameObject;
                    break;

                case Enums.Episode.Pyroland:
                    startpoint = Instantiate(Resources.Load<GameObject>("Episodes/Pyroland/Objects/Startpoint")) as GameObject;
                    checkpoint = Instantiate(Resources.Load<GameObject>("Episodes/Pyroland/Objects/Checkpoint")) as GameObject;
                    finishline = Instantiate(Resources.Load<GameObject>("Episodes/Pyroland/Objects/FinishLine")) as GameObject;
                    break;

                default:
                    checkpoint = Resources.Load<GameObject>("Episodes/Hillbilly/Objects/Checkpoint");
                    break;
            }
        }

        // Instantiate appends "(Clone)" to names, so fixed names are set here for anything that
        // looks these objects up by name.
        checkpoint.name = "Checkpoint";
        startpoint.name = "Startpoint";
        finishline.name = "FinishLine";

        // The startpoint prefab must contain Caravan/Sign/Episode Text. The sign reads the
        // translated map name, a space, then the checkpoint number, for example "<map> 2".
        startpoint.transform.FindChild("Caravan").FindChild("Sign").FindChild("Episode Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.Maps[GameInfo.CurrentEpisode], false) + " " + GameInfo.CurrentCheckpoint;
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1.
        startpoint.transform.FindChild("Caravan").FindChild("Sign").FindChild("Level Text").GetComponent<TextMesh>().text = Translatable.GetTranslation(Constants.RandomMessages[Random.Range(0, Constants.RandomMessages.Length)], false);

        checkpointScript = checkpoint.GetComponent<Checkpoint>();
        // The checkpoint placed in this level carries the next number, so playing checkpoint 2
        // places id 3.
        checkpointScript.checkPointId = GameInfo.CurrentCheckpoint + 1;
    }

    /// <summary>
    /// Builds the first piece around the startpoint object and fixes the block sequence for the
    /// level. It adds that sequence's span to the static Length, then records the piece as the one
    /// later pieces extend.
    /// </summary>
    private void SetStartpoint()
    {
        // create startpoint terrain
        GameObject newTerrain = TerrainEditor2D.InstantiateTerrain2D(Vector3.zero);

        TerrainEditor2D editorScript2D = newTerrain.GetComponent<TerrainEditor2D>();
        editorScript2D.MainMaterial = Terrain2DMaterial;
        editorScript2D.CapMaterial = TerrainCapMaterial;
        editorScript2D.CapHeight = capHeight;
        editorScript2D.CapOffset = capOffset;
        editorScript2D.CapTextureTiling = capTextureTiling;
        editorScript2D.TextureSize = textureSize;
        editorScript2D.CreateCap = true;

        // From here on BlockTypes includes the appended blocks, and Update's bound checks use this
        // longer length.
        BlockTypes = BlockTypesList.ToArray();

        // Hill generators count half their Width and other blocks their full Width. The first
        // marker or empty block adds 202 and ends the sum. For example, a hill of Width 400, a
        // drawn block of 300 and a checkpoint give 200 + 300 + 202 = 702, added to whatever Length
        // already holds.
        foreach (TerrainBlock block in BlockTypes)
        {
            if (block is CheckpointBlock || block is FinishLineBlock || block is BosspointBlock || block is EmptyBlock)
            {
                Length += 202;
                break;
            }
            else if (block is HillGenerator2000)
            {
                Length += block.Width / 2;
            }
            else
            {
                Length += block.Width;
            }
        }

        // The start piece is built at OFFSET.
        editorScript2D.Startpoint(startpoint, OFFSET);

        _lastTerrain2D = editorScript2D.gameObject;

        // The collider must exist now, because Start reads points[0] of this piece's
        // EdgeCollider2D right after this returns.
        editorScript2D.UpdateCollider();

        _createdTerrains.Add(newTerrain);

        _lastTerrain2D = newTerrain;

        newTerrain.tag = "terrain";
    }

    /// <summary>
    /// Clears the static Length so the next level's sum in SetStartpoint starts from zero.
    /// </summary>
    private void OnDisable()
    {
        Length = 0;
    }
}
