/*
 * Runs one round of a tower defense game from setup to victory or defeat. StartTowerDefense
 * creates the map, camera and post-process volume, empties the tracking lists and sets cash,
 * health and the first wave by difficulty. StartWave starts a coroutine that spawns each enemy
 * group at even intervals. The wave ends once spawning has finished and no active enemy remains,
 * which pays a bonus and then advances the wave index or calls Victory or Defeat; both tear the
 * round down through StopTowerDefense. Enemies and projectiles are pooled in active and inactive
 * lists, and towers are placed at a mouse position mapped from desktop coordinates into the world.
 * Most calls need StartTowerDefense to have run first, since it creates the lists, track and
 * camera that those calls use.
 */
using PathCreation;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// Scene-wide manager that other objects reach through the static instance field.
/// </summary>
public class TowerDefenseManager : MonoBehaviour
{
    /// <summary>
    /// Chooses starting cash, health and wave index in StartTowerDefense.
    /// </summary>
    public enum GameDifficulty
    {
        Easy,
        Intermediate,
        Hard
    }

    [Header("Map Settings and Player Stats")]
    public GameDifficulty gameDifficulty;

    [Header("Wave Tracking")]
    private EnemyTrack enemyTrack;
    /// <summary>
    /// Kept so that StopWave can stop the wave that is running.
    /// </summary>
    private IEnumerator waveCoroutine;
    /// <summary>
    /// Index into waveData for the current wave; only WaveEnd advances it, and only when the game
    /// goes on.
    /// </summary>
    private int currentWaveIndex = 0;
    /// <summary>
    /// True from WaveStart until WaveEnd or StopWave; it blocks StartWave and decides whether a
    /// newly placed tower starts working at once.
    /// </summary>
    private bool waveInProgress = false;
    /// <summary>
    /// True while the wave coroutine still has enemies to spawn; the wave cannot end while it is
    /// set, even if every enemy on the field is dead.
    /// </summary>
    private bool enemySpawningInProgress = false;

    [Header("Win/Loss Conditions")]
    private bool gameInProgress = false;
    /// <summary>
    /// Victory and defeat flags make the end of a round happen once; only StartTowerDefense clears
    /// them.
    /// </summary>
    private bool playerVictory = false;
    private bool playerDefeat = false;

    [Header("Enemy Tracking")]
    private List<Enemy> activeEnemies;
    /// <summary>
    /// Pool of disabled enemies that FinishEnemyInitialization reuses before it instantiates new
    /// ones.
    /// </summary>
    private List<Enemy> inactiveEnemies;

    [Header("Tower Tracking")]
    private List<Tower> activeTowers;
    [Tooltip("This represents the corresponding Tower Defense game position of the mouse position on the virtual Desktop")]
    private Vector2 towerDefenseMousePosition;
    /// <summary>
    /// Half-width and half-height of the orthographic view in world units, e.g. size 5 on a
    /// 1920x1080 screen gives (8.89, 5).
    /// </summary>
    private Vector2 cameraExtents;

    [Header("Projectile Tracking")]
    private List<Projectile> activeProjectiles;
    /// <summary>
    /// Receives disabled projectiles from RemoveActiveProjectile; StopTowerDefense destroys them
    /// with the round.
    /// </summary>
    public List<Projectile> inactiveProjectiles;

    [Header("Tower Placement and Selection")]
    private Tower currentlySelectedTower = null;
    [Tooltip("The tower that is currently about to be placed by the cursor")]
    private TowerStatsSO placementTowerType = null;

    [Header("Prefab References")]
    public GameObject enemyPrefab;
    /// <summary>
    /// SpawnTower uses index 0 for attack towers, 1 for cash generation towers and 2 for support
    /// towers.
    /// </summary>
    public GameObject[] towerPrefabs;
    public GameObject towerDefenseCameraPrefab;
    public GameObject towerDefensePostProcessVolumePrefab;

    [Header("Waves")]
    public List<EnemyWaveSO> waveData;
    [Header("Maps")]
    public List<GameObject> mapData;

    [Header("Instantiated Objects")]
    private Camera towerDefenseCamera;
    private BackgroundVideoPlayer backgroundVideoSystem;
    private PostProcessVolume towerDefensePostProcessVolume;

    [Header("Events")]
    public UnityEvent OnWaveStarted;
    public UnityEvent OnWaveEnded;
    public UnityEvent OnVictory;
    public UnityEvent OnDefeat;
    public UnityEvent OnGameEnded;
    public UnityEvent OnPlayerHealthChanged;
    public UnityEvent OnPlayerCashChanged;
    public UnityEvent OnTowerPlaced;
    public UnityEvent OnTowerRemoved;

    /// <summary>
    /// Changed through AdjustPlayerCash or SetPlayerCash so that OnPlayerCashChanged fires; a
    /// direct assignment skips the event.
    /// </summary>
    public int playerCash { get; set; }
    public int playerHealth { get; set; }

    /// <summary>
    /// The first manager to wake up claims this; later ones remove themselves in Awake.
    /// </summary>
    public static TowerDefenseManager instance;

    private void Awake()
    {
        // A duplicate destroys its whole GameObject, so anything else on that object goes too.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        kb = Keyboard.current;
    }

    // Update is called once per frame
    void Update()
    {
        // Keyboard shortcuts: P starts a wave, digits and O query, place, select and sell towers,
        // and the numpad keys set the stats and the tower type to place.
        if (kb.pKey.wasPressedThisFrame)
        {
            StartWave();
        }

        if (kb.equalsKey.wasPressedThisFrame)
        {
            // Steps speed up one at a time and stops at 4, e.g. 1 to 2 to 3 to 4, then stays at 4.
            Time.timeScale = Mathf.Min(Time.timeScale + 1.0f, 4.0f);
            Debug.Log("TS: " + Time.timeScale);
        }

        if (kb.minusKey.wasPressedThisFrame)
        {
            // Never goes below 1, so these keys can speed the game up but cannot pause it.
            Time.timeScale = Mathf.Max(Time.timeScale - 1.0f, 1.0f);
            Debug.Log("TS: " + Time.timeScale);
        }

        if (kb.digit9Key.wasPressedThisFrame)
        {
            Debug.Log("TEACMP: " + TowerExistsAtCurrentMousePosition());
        }

        if (kb.digit0Key.wasPressedThisFrame)
        {
            Debug.Log("GTACMP: " + GetTowerAtCurrentMousePosition().name);
        }

        if (kb.oKey.wasPressedThisFrame)
        {
            Debug.Log("GTPZTACMP: " + GetTowerPlacementZoneTypeAtCurrentMousePosition());
        }

        if (kb.digit8Key.wasPressedThisFrame)
        {
            PlaceTower();
        }

        if (kb.digit5Key.wasPressedThisFrame)
        {
            Debug.Log(SelectTowerAtMouseCursor());
        }

        if (kb.digit6Key.wasPressedThisFrame)
        {
            Debug.Log(GetSelectedTower());
        }

        // Sells whichever tower is selected; selection comes from the 5 key.
        if (kb.digit7Key.wasPressedThisFrame && currentlySelectedTower != null)
        {
            SellTower(GetSelectedTower());
        }

        if(kb.numpadMultiplyKey.wasPressedThisFrame)
        {
            SetPlayerCash(10000);
        }

        if(kb.numpadDivideKey.wasPressedThisFrame)
        {
            SetPlayerHealth(10000);
        }

        // The Ctrl branch is checked first, so Ctrl and Alt held together act as Ctrl; Ctrl with
        // numpad 1 to 9 picks entries 0 to 8, and Alt with numpad 1 to 5 picks entries 9 to 13.
        if (kb.leftCtrlKey.isPressed)
        {
            if (kb.numpad1Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[0]);
                Debug.Log("SPTT: " + tempTowerPrefabs[0].name);
            }

            if (kb.numpad2Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[1]);
                Debug.Log("SPTT: " + tempTowerPrefabs[1].name);
            }

            if (kb.numpad3Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[2]);
                Debug.Log("SPTT: " + tempTowerPrefabs[2].name);
            }

            if (kb.numpad4Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[3]);
                Debug.Log("SPTT: " + tempTowerPrefabs[3].name);
            }

            if (kb.numpad5Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[4]);
                Debug.Log("SPTT: " + tempTowerPrefabs[4].name);
            }

            if (kb.numpad6Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[5]);
                Debug.Log("SPTT: " + tempTowerPrefabs[5].name);
            }

            if (kb.numpad7Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[6]);
                Debug.Log("SPTT: " + tempTowerPrefabs[6].name);
            }

            if (kb.numpad8Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[7]);
                Debug.Log("SPTT: " + tempTowerPrefabs[7].name);
            }

            if (kb.numpad9Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[8]);
                Debug.Log("SPTT: " + tempTowerPrefabs[8].name);
            }
        }
        else if (kb.leftAltKey.isPressed)
        {
            if (kb.numpad1Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[9]);
                Debug.Log("SPTT: " + tempTowerPrefabs[9].name);
            }

            if (kb.numpad2Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[10]);
                Debug.Log("SPTT: " + tempTowerPrefabs[10].name);
            }

            if (kb.numpad3Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[11]);
                Debug.Log("SPTT: " + tempTowerPrefabs[11].name);
            }

            if (kb.numpad4Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[12]);
                Debug.Log("SPTT: " + tempTowerPrefabs[12].name);
            }

            if (kb.numpad5Key.wasPressedThisFrame)
            {
                SetPlacementTowerType(tempTowerPrefabs[13]);
                Debug.Log("SPTT: " + tempTowerPrefabs[13].name);
            }
        }
    }

    /// <summary>
    /// Each call instantiates a new map, volume and camera; StopTowerDefense is what destroys them.
    /// </summary>
    public void StartTowerDefense(int mapIndex, GameDifficulty difficultySetting)
    {
        waveInProgress = false;
        enemySpawningInProgress = false;
        playerDefeat = false;
        playerVictory = false;

        backgroundVideoSystem = FindObjectOfType<BackgroundVideoPlayer>();

        // The map is placed at the manager's position, so transform.position is the centre of play
        // that ConvertToTDCoordinates and the placement bounds use.
        enemyTrack = Instantiate(mapData[mapIndex], transform.position, Quaternion.identity).GetComponent<EnemyTrack>();

        towerDefensePostProcessVolume = Instantiate(towerDefensePostProcessVolumePrefab, transform.position, Quaternion.identity).GetComponent<PostProcessVolume>();
        // The camera keeps the prefab's own position rather than the manager's.
        towerDefenseCamera = Instantiate(towerDefenseCameraPrefab, towerDefenseCameraPrefab.transform.position, Quaternion.identity).GetComponent<Camera>(); 
        // The width comes from the screen's aspect ratio at this moment, e.g. size 5 at 16:9 gives
        // a half-width of 5 * 1920 / 1080 = 8.89.
        cameraExtents = new Vector2(towerDefenseCamera.orthographicSize * Screen.width / Screen.height, towerDefenseCamera.orthographicSize);

        gameDifficulty = difficultySetting;

        // New lists drop references to the previous round's objects, which StopTowerDefense has
        // already destroyed.
        activeEnemies = new List<Enemy>();
        inactiveEnemies = new List<Enemy>();

        activeTowers = new List<Tower>();

        activeProjectiles = new List<Projectile>();
        inactiveProjectiles = new List<Projectile>();

        // Easy, and any unlisted value, gives 850 cash and 200 health from wave 0; Intermediate
        // gives 750 and 150 from wave 0.
        switch (gameDifficulty)
        {
            case GameDifficulty.Easy:
            default:
                SetPlayerCash(850);
                SetPlayerHealth(200);
                currentWaveIndex = 0;
                break;

            case GameDifficulty.Intermediate:
                SetPlayerCash(750);
                SetPlayerHealth(150);
                currentWaveIndex = 0;
                break;
            case GameDifficulty.Hard:
                SetPlayerCash(650);
                SetPlayerHealth(100);
                // Hard gives 650 cash and 100 health and starts at wave index 2, so the first two
                // entries of waveData are skipped.
                currentWaveIndex = 2;
                break;
        }

        // Set only after every list and object exists, so the game-in-progress guards elsewhere
        // cannot run against a half-built round.
        gameInProgress = true;
    }

    /// <summary>
    /// Also reached from Victory and Defeat. The victory and defeat flags stay set, so StartWave
    /// refuses until StartTowerDefense clears them.
    /// </summary>
    public void StopTowerDefense()
    {
        // The round's objects go with it: the map, volume and camera, and every enemy, tower and
        // projectile, pooled ones included.
        foreach (MonoBehaviour roundObject in activeEnemies.Concat<MonoBehaviour>(inactiveEnemies).Concat(activeTowers).Concat(activeProjectiles).Concat(inactiveProjectiles))
        {
            Destroy(roundObject.gameObject);
        }
        Destroy(enemyTrack.gameObject);
        Destroy(towerDefensePostProcessVolume.gameObject);
        Destroy(towerDefenseCamera.gameObject);
        // Listeners run while gameInProgress is still true.
        OnGameEnded.Invoke();
        gameInProgress = false;
    }

    public bool IsGameInProgress()
    {
        return gameInProgress;
    }

    public int GetMapCount()
    {
        return mapData.Count;
    }

    #region Wave Functions

    /// <summary>
    /// Does nothing while a wave runs, after the round is won or lost, or before StartTowerDefense.
    /// </summary>
    public void StartWave()
    {
        if (IsWaveInProgress() || playerDefeat || playerVictory || !gameInProgress)
        {
            return;
        }

        waveCoroutine = WaveCoroutine(waveData[currentWaveIndex]);
        StartCoroutine(waveCoroutine);
    }

    /// <summary>
    /// Stops only the coroutine and the wave flag; enemies already spawned and
    /// enemySpawningInProgress are left as they are.
    /// </summary>
    public void StopWave()
    {
        if (!gameInProgress)
        {
            return;
        }

        if (waveCoroutine != null)
        {
            StopCoroutine(waveCoroutine);
            waveCoroutine = null;
        }

        waveInProgress = false;
    }

    /// <summary>
    /// For each group the gap between spawns is spawnDuration / enemyQuantity, e.g. a duration of
    /// 10 with 5 enemies gives 2 seconds. The wait follows every spawn, the last one included, and
    /// then the group's postSpawnDelay is added if it is not 0.
    /// </summary>
    IEnumerator WaveCoroutine(EnemyWaveSO currentWave)
    {
        Debug.Log("BEGIN WAVE " + currentWaveIndex);
        WaveStart();

        OnWaveStarted.Invoke();

        // Set after WaveStart, so RemoveActiveEnemy cannot end the wave during a pause between
        // spawns when every enemy on the field has died.
        enemySpawningInProgress = true;

        for (int i = 0; i < currentWave.waveEnemyContents.Count; i++)
        {
            float spawnInterval = currentWave.waveEnemyContents[i].spawnDuration / currentWave.waveEnemyContents[i].enemyQuantity;

            for (int j = 0; j < currentWave.waveEnemyContents[i].enemyQuantity; j++)
            {
                SpawnEnemy(currentWave.waveEnemyContents[i]);

                yield return new WaitForSeconds(spawnInterval);
            }

            if (currentWave.waveEnemyContents[i].postSpawnDelay != 0)
            {
                yield return new WaitForSeconds(currentWave.waveEnemyContents[i].postSpawnDelay);
            }
        }

        Debug.Log("WAVE " + currentWaveIndex + " ENEMY SPAWNING ENDED");
        enemySpawningInProgress = false;

        Debug.Log("TEST END?: " + (activeEnemies.Count <= 0) + ", " + IsWaveInProgress() + ", " + !EnemiesStillSpawning());
        // If all enemies are dead and we are not in the buy menu, end the wave.
        if (!ActiveEnemiesRemaining() && IsWaveInProgress() && !EnemiesStillSpawning())
        {
            WaveEnd();
        }
    }

    public bool IsWaveInProgress()
    {
        return waveInProgress;
    }

    /// <summary>
    /// Towers only work during a wave, so they start here and stop in WaveEnd.
    /// </summary>
    private void WaveStart()
    {
        waveInProgress = true;
        BeginAllTowerFunctions();
    }

    /// <summary>
    /// The guard keeps a finished round from paying a bonus or moving to the next wave.
    /// </summary>
    private void WaveEnd()
    {
        if(playerDefeat || playerVictory)
        {
            return;
        }

        Debug.Log("END WAVE " + currentWaveIndex);
        // The bonus grows with the wave index, e.g. index 3 pays 100 + 6 = 106; it is paid before
        // the victory check, so the final wave pays as well.
        AdjustPlayerCash(100 + (currentWaveIndex * 2));
        waveInProgress = false;
        EndAllTowerFunctions();

        OnWaveEnded.Invoke();

        //Checks if the player won, is not dead, and has beaten the final wave.
        if (currentWaveIndex + 1 >= waveData.Count && playerHealth > 0)
        {
            Victory();
        }
        else if (playerHealth <= 0)
        {
            Defeat();
        }
        else
        {
            // Advanced only here, so the next StartWave plays the following entry of waveData.
            currentWaveIndex++;
        }
    }
    #endregion

    #region Enemy Functions

    public EnemyTrack GetEnemyTrack()
    {
        return enemyTrack;
    }

    public Vector3 GetEnemyTrackStartPoint()
    {
        // Only the first start point is used.
        return enemyTrack.trackStartpoints[0].position;
    }

    public Vector3 GetEnemyTrackEndPoint()
    {
        // Only the first end point is used.
        return enemyTrack.trackEndpoints[0].position;
    }

    /// <summary>
    /// Used by the wave coroutine; these enemies always start at distance 0 along the path.
    /// </summary>
    private void SpawnEnemy(EnemyWaveSO.EnemySpawnGroup currentESG)
    {
        if(!gameInProgress)
        {
            return;
        }

        FinishEnemyInitialization(currentESG.enemyType);
    }

    /// <summary>
    /// trackSpawnProgress sets how far along the path the enemy starts, so callers can place an
    /// enemy partway along the track.
    /// </summary>
    public void SpawnEnemy(EnemyStatsSO enemyData, float trackSpawnProgress = 0.0f)
    {
        if (!gameInProgress)
        {
            return;
        }

        FinishEnemyInitialization(enemyData, trackSpawnProgress);
    }

    /// <summary>
    /// Takes the first pooled enemy when one exists and otherwise instantiates the prefab. The
    /// pooled enemy is re-enabled and moved back to the start point before use.
    /// </summary>
    private void FinishEnemyInitialization(EnemyStatsSO enemyType, float trackSpawnProgress = 0.0f)
    {
        Enemy currentEnemy;

        // If there is at least 1 enemy that is inactive, we want to reuse it as opposed to instantiating a new one. This is to reduce garbage collection and improve perfomance.
        if (inactiveEnemies.Count > 0)
        {
            currentEnemy = inactiveEnemies[0];
            inactiveEnemies.RemoveAt(0);
            currentEnemy.gameObject.SetActive(true);
            currentEnemy.transform.position = GetEnemyTrackStartPoint();
            currentEnemy.transform.rotation = Quaternion.identity;
        }
        else
        {
            currentEnemy = Instantiate(enemyPrefab, GetEnemyTrackStartPoint(), Quaternion.identity).GetComponent<Enemy>();
        }

        currentEnemy.towerDefenseManager = this;

        // Registered as active before Initialize runs.
        AddActiveEnemy(currentEnemy);
        currentEnemy.Initialize(enemyType);

        // The path distance and path are set after Initialize, so these values stand over anything
        // Initialize assigns to them.
        currentEnemy.enemyPathFollower.distanceTravelled = trackSpawnProgress;
        currentEnemy.enemyPathFollower.pathCreator = enemyTrack.enemyPath;
    }

    private bool EnemiesStillSpawning()
    {
        return enemySpawningInProgress;
    }

    public void AddActiveEnemy(Enemy toAdd)
    {
        activeEnemies.Add(toAdd);
    }

    /// <summary>
    /// The usual way an enemy leaves play; removing the last one after spawning has finished ends
    /// the wave.
    /// </summary>
    public void RemoveActiveEnemy(Enemy toRemove)
    {
        activeEnemies.Remove(toRemove);
        inactiveEnemies.Add(toRemove);
        toRemove.gameObject.SetActive(false);
        // If all enemies are dead and we are not in the buy menu, end the wave.
        if (!ActiveEnemiesRemaining() && IsWaveInProgress() && !EnemiesStillSpawning())
        {
            WaveEnd();
        }
    }

    /// <summary>
    /// First sweeps the active list for enemies disabled elsewhere and moves them into the pool
    /// without making duplicates, then reports whether any remain.
    /// </summary>
    private bool ActiveEnemiesRemaining()
    {
        // Clean out any active enemies that are no longer active in the hierarchy.
        for(int i = 0; i < activeEnemies.Count; i++)
        {
            if(activeEnemies[i].gameObject.activeInHierarchy == false)
            {
                if (!(inactiveEnemies.Contains(activeEnemies[i])))
                {
                    inactiveEnemies.Add(activeEnemies[i]);
                }
                activeEnemies.RemoveAt(i);
                // RemoveAt shifts the next element into slot i, so stepping i back makes sure that
                // element is checked too.
                i--;
            }
        }

        if (activeEnemies.Count > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Tower Functions

    ////// MOUSE POSITION FUNCTIONS //////
    public void SetLocalMousePosition(Vector2 desktopMousePosition, Vector2 windowPosition, Vector2 windowDimensions)
    {
        // Every tower query reads the stored position, so this must be called whenever the pointer
        // moves.
        towerDefenseMousePosition = ConvertToTDCoordinates(desktopMousePosition, windowPosition, windowDimensions);
    }

    public Vector2 GetLocalMousePosition()
    {
        return towerDefenseMousePosition;
    }

    /// <summary>
    /// Maps the window's rectangle onto the camera view centred on the manager, e.g. with a window
    /// at x 100 and 800 wide, a mouse at x 500 maps to transform.position.x. The y axis is mapped
    /// the same way: windowPosition.y maps to the bottom of the view.
    /// </summary>
    private Vector2 ConvertToTDCoordinates(Vector2 desktopMousePosition, Vector2 windowPosition, Vector2 windowDimensions)
    {
        return new Vector2(Map(desktopMousePosition.x, windowPosition.x, windowPosition.x + windowDimensions.x, transform.position.x - cameraExtents.x, transform.position.x + cameraExtents.x),
            Map(desktopMousePosition.y, windowPosition.y, windowPosition.y + windowDimensions.y, transform.position.y - cameraExtents.y, transform.position.y + cameraExtents.y));
    }

    /// <summary>
    /// Linear remap, e.g. Map(5, 0, 10, -8, 8) = 0. If to equals from, the float division gives
    /// infinity or NaN.
    /// </summary>
    private float Map(float value, float from, float to, float from2, float to2)
    {
        return (value - from) * (to2 - from2) / (to - from) + from2;
    }

    ////// TOWER FUNCTION BEGIN/END FUNCTIONS //////
    private void BeginAllTowerFunctions()
    {
        // Tower order follows placement order.
        for(int i  = 0; i < activeTowers.Count; i++)
        {
            activeTowers[i].BeginTowerFunctions();
        }
    }

    private void EndAllTowerFunctions()
    {
        for (int i = 0; i < activeTowers.Count; i++)
        {
            activeTowers[i].EndTowerFunctions();
        }
    }

    ////// TOWER FINDING FUNCTION(S) //////
    // Checks if there is a tower at the current mouse position using Physics2D.OverlapPoint. Returns true if there is.
    public bool TowerExistsAtCurrentMousePosition()
    {
        // The mask is built by shifting 1 by the layer's index.
        if (Physics2D.OverlapPoint(towerDefenseMousePosition, 1 << LayerMask.NameToLayer("Tower")) != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Checks if any tower exists within range of the current mouse position. Returns true if one exists.
    public bool TowerExistsAroundCurrentMousePosition(float range)
    {
        if (Physics2D.OverlapCircle(towerDefenseMousePosition, range, 1 << LayerMask.NameToLayer("Tower")) != null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    // Gets the tower at the current mouse position using Physics2D.Overlap. Returns null if none exists.
    public Tower GetTowerAtCurrentMousePosition()
    {
        // Only the first collider found is used when towers overlap.
        Collider2D towerCollider = Physics2D.OverlapPoint(towerDefenseMousePosition, 1 << LayerMask.NameToLayer("Tower"));
        if (towerCollider != null)
        {
            return towerCollider.GetComponent<Tower>();
        }
        else
        {
            return null;
        }
    }

    // Gets the Tower Placement Zone Type of the colliding 2D object at the current mouse position. If none exists, it returns a default TPZType.
    public TowerPlacementZone.TPZType GetTowerPlacementZoneTypeAtCurrentMousePosition()
    {
        Collider2D towerPlacementZoneCollider = Physics2D.OverlapPoint(towerDefenseMousePosition, 1 << LayerMask.NameToLayer("TowerPlacementZone"));
        if (towerPlacementZoneCollider != null)
        {
            return towerPlacementZoneCollider.GetComponent<TowerPlacementZone>().towerPlaceMentZoneType;
        }
        else
        {
            // An empty spot and a Default zone both return Default.
            return TowerPlacementZone.TPZType.Default;
        }
    }

    public bool GetTowerPlacementZoneTypesAroundCurrentMousePositionMatchesType(TowerPlacementZone.TPZType tpzMatchType, float range)
    {
        // Every zone inside the circle must match; an empty result counts as a match.
        Collider2D[] towerPlacementZoneColliders = Physics2D.OverlapCircleAll(towerDefenseMousePosition, range, 1 << LayerMask.NameToLayer("TowerPlacementZone"));
        if (towerPlacementZoneColliders != null)
        {
            for (int i = 0; i < towerPlacementZoneColliders.Length; i++)
            {
                if (towerPlacementZoneColliders[i].GetComponent<TowerPlacementZone>().towerPlaceMentZoneType != tpzMatchType)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            return true;
        }
    }

    ////// TOWER SPAWNING/ADDING/SELECTION FUNCTIONS //////
    private bool SpawnTower(TowerStatsSO towerType, Vector3 position)
    {
        // Cash is checked and deducted before the prefab is chosen; a stats type matching none of
        // the three branches uses towerPrefabs[0].
        if (playerCash < towerType.towerCost)
        {
            Debug.LogWarning("Player doesn't have enough cash to purchase tower!");
            return false;
        }
        AdjustPlayerCash(-towerType.towerCost);
        GameObject towerPrefabUsed = towerPrefabs[0];
        if (towerType is AttackTowerStatsSO)
        {
            towerPrefabUsed = towerPrefabs[0];
        }
        else if (towerType is CashGenerationTowerStatsSO)
        {
            towerPrefabUsed = towerPrefabs[1];
        }
        else if (towerType is SupportTowerStatsSO)
        {
            towerPrefabUsed = towerPrefabs[2];
        }

        Tower newTower = Instantiate(towerPrefabUsed, position, Quaternion.identity).GetComponent<Tower>();
        activeTowers.Add(newTower);
        newTower.towerDefenseManager = this;
        newTower.Initialize(towerType);
        // A tower placed mid-wave starts working at once instead of waiting for the next wave.
        if (IsWaveInProgress())
        {
            newTower.BeginTowerFunctions();
        }
        OnTowerPlaced.Invoke();
        newTower.TowerPlaced();
        return true;
    }

    public Tower GetNewestTower()
    {
        // The newest tower is the last one added; on an empty list the index is -1 and List
        // throws.
        return activeTowers[activeTowers.Count - 1];
    }

    /// <summary>
    /// Clicking a tower deselects the old one and selects the new one; clicking empty space clears
    /// the selection.
    /// </summary>
    public bool SelectTowerAtMouseCursor()
    {
        if (TowerExistsAtCurrentMousePosition())
        {
            if (currentlySelectedTower != null)
            {
                currentlySelectedTower.DeselectTower();
            }

            currentlySelectedTower = GetTowerAtCurrentMousePosition();
            currentlySelectedTower.SelectTower();
            return true;
        }
        else
        {
            if (currentlySelectedTower != null)
            {
                currentlySelectedTower.DeselectTower();
            }
            currentlySelectedTower = null;
            return false;
        }
    }

    public Tower GetSelectedTower()
    {
        return currentlySelectedTower;
    }

    public void SellTower(Tower toSell)
    {
        Debug.Log("TS: " + toSell.gameObject.name, toSell.gameObject);

        toSell.EndTowerFunctions();
        toSell.TowerRemoved();
        activeTowers.Remove(toSell);

        // Player gets back 75% of the tower's cost.
        AdjustPlayerCash((int)(toSell.GetTowerData().GetCurrentTowerStats().towerCost * 0.75f));

        Destroy(toSell.gameObject);
        // Cleared whatever was selected, even when the sold tower was not the selected one.
        currentlySelectedTower = null;
        OnTowerRemoved.Invoke();
    }

    /// <summary>
    /// Worked case: with a footprint of 0.5 and a track width of 1, a point 1.4 from the path is
    /// rejected and one 1.6 away passes that test. Having no tower type chosen always fails.
    /// </summary>
    private bool IsValidTowerPlacementLocation()
    {
        if (placementTowerType == null)
        {
            return false;
        }

        // A spot is valid only if it is farther from the path than footprint plus track width, the
        // footprint stays within the view around the manager, no tower lies within the footprint
        // radius, and every zone underneath matches the tower's zone type.
        return !(Vector3.Distance(towerDefenseMousePosition, enemyTrack.enemyPath.path.GetClosestPointOnPath(towerDefenseMousePosition.WithZ(0))) <= (placementTowerType.sizeFootprint + enemyTrack.trackWidth) ||
            !(towerDefenseMousePosition.x + placementTowerType.sizeFootprint <= transform.position.x + cameraExtents.x && towerDefenseMousePosition.x - placementTowerType.sizeFootprint >= transform.position.x - cameraExtents.x) ||
            !(towerDefenseMousePosition.y + placementTowerType.sizeFootprint <= transform.position.y + cameraExtents.y && towerDefenseMousePosition.y - placementTowerType.sizeFootprint >= transform.position.y - cameraExtents.y) ||
            TowerExistsAroundCurrentMousePosition(placementTowerType.sizeFootprint) ||
            !GetTowerPlacementZoneTypesAroundCurrentMousePositionMatchesType(placementTowerType.placementZoneType, placementTowerType.sizeFootprint));
    }

    public void SetPlacementTowerType(TowerStatsSO ptt)
    {
        placementTowerType = ptt;
    }

    /// <summary>
    /// On success the chosen type is cleared, so every placement needs a new call to
    /// SetPlacementTowerType.
    /// </summary>
    public bool PlaceTower()
    {
        if(!gameInProgress)
        {
            return false;
        }

        if (placementTowerType == null)
        {
            Debug.LogWarning("No placement tower type selected!");
            return false;
        }

        // The selection is kept when the spot is invalid or SpawnTower refuses for lack of cash.
        if (IsValidTowerPlacementLocation() && SpawnTower(placementTowerType, towerDefenseMousePosition))
        {
            placementTowerType = null;
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region Projectile Functions

    /// <summary>
    /// Projectiles register themselves here so StopTowerDefense can destroy them.
    /// </summary>
    public void AddActiveProjectile(Projectile toAdd)
    {
        activeProjectiles.Add(toAdd);
    }

    /// <summary>
    /// Disables the projectile and moves it to the inactive list.
    /// </summary>
    public void RemoveActiveProjectile(Projectile toRemove)
    {
        activeProjectiles.Remove(toRemove);
        inactiveProjectiles.Add(toRemove);
        toRemove.gameObject.SetActive(false);
    }
    #endregion

    #region Player Stat Functions

    /// <summary>
    /// The event fires before the negative check, and a negative result is only logged; the value
    /// is kept.
    /// </summary>
    public void AdjustPlayerCash(int amount)
    {
        playerCash += amount;

        OnPlayerCashChanged.Invoke();

        if (playerCash < 0)
        {
            Debug.LogError("Player spent more cash than they had. This shouldn't happen.");
        }
    }

    /// <summary>
    /// Used for starting cash and the cash hotkey; it fires the event just like AdjustPlayerCash.
    /// </summary>
    private void SetPlayerCash(int value)
    {
        playerCash = value;

        OnPlayerCashChanged.Invoke();

        if (playerCash < 0)
        {
            Debug.LogError("Player has negative cash. This shouldn't happen.");
        }
    }

    /// <summary>
    /// Damage equals the enemy's total health across its hierarchy, e.g. 30 left means 30 damage,
    /// and then the enemy is destroyed.
    /// </summary>
    public void DamagePlayer(Enemy enemy)
    {
        AdjustPlayerHealth(-enemy.GetTotalHealthOfHierarchy());
        enemy.DestroyEnemy();
    }

    /// <summary>
    /// Once health is 0 further damage is ignored, while healing still works. Overshoot is clamped,
    /// e.g. 10 health taking 25 goes to -15, then to 0, and Defeat runs.
    /// </summary>
    private void AdjustPlayerHealth(int amount)
    {
        if(playerHealth <= 0 && amount < 0)
        {
            return; //Healing actions are still allowable, since playerHealth should never go below 0 in the first place. If, for some reason it does, then it allows this function to finish.
        }

        playerHealth += amount;

        OnPlayerHealthChanged.Invoke();

        if (playerHealth <= 0)
        {
            playerHealth = 0;
            Defeat();
        }
    }

    /// <summary>
    /// No defeat check, so setting health to 0 here does not end the round.
    /// </summary>
    private void SetPlayerHealth(int value)
    {
        playerHealth = value;

        OnPlayerHealthChanged.Invoke();
    }
    #endregion

    #region Win/Loss State Functions
    /// <summary>
    /// The guard makes the end of the round happen once, whichever of Victory or Defeat comes
    /// first.
    /// </summary>
    private void Victory()
    {
        if (playerDefeat || playerVictory)
        {
            return;
        }

        Debug.Log("PLAYER WINS");
        playerVictory = true;
        OnVictory.Invoke();
        StopTowerDefense();
    }

    /// <summary>
    /// Stops the towers, tells listeners, stops the wave coroutine and then tears the round down,
    /// in that order.
    /// </summary>
    private void Defeat()
    {
        if (playerDefeat || playerVictory)
        {
            return;
        }

        Debug.Log("PLAYER LOSES");
        playerDefeat = true;
        EndAllTowerFunctions();
        OnDefeat.Invoke();
        StopWave();
        StopTowerDefense();
    }
    #endregion

    #region TEST ONLY
    /// <summary>
    /// The Ctrl and Alt numpad shortcuts in Update read entries 0 to 13.
    /// </summary>
    public TowerStatsSO[] tempTowerPrefabs;
    #endregion

    /// <summary>
    /// Cached in Start and read every frame by Update.
    /// </summary>
    private Keyboard kb;
}
