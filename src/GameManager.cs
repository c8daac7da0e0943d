/*
 * Runs one level of a wave-based shooting game: it loads the selected level's settings, spawns
 * enemies wave by wave, counts kills and headshots, runs the countdown and decides the result.
 * Awake reads the level attributes through LevelManager and shows the instruction screen. Nothing
 * spawns until the start button sets isStarted and calls GenerateWave. Each GenerateWave raises
 * four per-type spawn flags, which Update then drains one enemy at a time. Enemies report kills
 * through SetEnemiesKilledCount, which queues the next wave after a full wave of kills and starts
 * a completion check. LevelFailed and LevelCompleted share isGameOver, which stops Update and the
 * kill checks from starting a second ending.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class GameManager : Singleton<GameManager>
{

    [SerializeField]
    private GameObject player;

    [SerializeField]
    private Text levelTimer;

    [SerializeField]
    private GameObject scope;

    [SerializeField]
    private Button btn_Paused;

    [SerializeField]
    private Sprite gameCompleted;

    [SerializeField]
    private Sprite gameFailed;

    [SerializeField]
    private GameObject pauseScreen;

    [SerializeField]
    private UIGameEndScreen gameEndScreen;

    [SerializeField]
    private Text txt_playerHealth;


    [SerializeField]
    private Button btn_StartGame;

    [SerializeField]
    private UIInstructionScreen instructionScreen;


    [SerializeField]
    private Text txt_totalEnemies;

    [SerializeField]
    private Text txt_enemiesCount;

    [SerializeField]
    private Text txt_ClipSize;

    [SerializeField]
    private Text txt_BulletsLeft;

    [SerializeField]
    private Text txt_TotalHeadShot;

    [SerializeField]
    private Text txt_valueHeadShot;

    [SerializeField]
    private Text txt_levelWaveCount;

    [SerializeField]
    private Text txt_info;

    [SerializeField]
    private GameObject headShotObject;

    /// <summary>
    /// Prefabs for spawned enemies. GenerateEnemy picks one at random whatever the type, and the
    /// type is handed over afterwards through NewEnemy.SetReady.
    /// </summary>
    [SerializeField]
    private GameObject[] enemy;

    /// <summary>
    /// OnPause deactivates this object. While it is active in the hierarchy, Update uses its
    /// Camera's enabled state to decide whether the gameplay UI is shown.
    /// </summary>
    public GameObject actionCamera;

    private LevelManager levelManager;

    private GameLevelAttributes currentLevel;
    /// <summary>
    /// 1-based number of the selected level as stored in prefs. Every lookup into LevelManager
    /// subtracts one.
    /// </summary>
    private int currentLevelIndex;

    private Transform playerStartsPosition;

    private DamageManager playerDM;

    /// <summary>
    /// Seconds left. It counts down only after the game has started, and reaching zero or below
    /// fails the level.
    /// </summary>
    private float levelTime;

    private string levelObjective;
    private int levelWonCash;
    private int levelFailedCash;
    private int totalEnemiesToKill;
    private int totalHeadShotKills;

    /// <summary>
    /// Counts wave-enemy kills only. Tower kills go to towerEnemiesKilledCounter and never count
    /// toward totalEnemiesToKill.
    /// </summary>
    private int enemiesKilledCounter;
    private int towerEnemiesKilledCounter;
    private int headshotCounter;

    private bool isStarted;

    private bool isGameOver;

    private bool isGameComplete;

    private Camera actionCameraComponent;

    private GameObject uiGamePlay;




    /// <summary>
    /// Number of waves and the divisor for the per-wave shares. A value of 0 makes InitGameManager
    /// throw DivideByZeroException.
    /// </summary>
    private int levelWaves;

    /// <summary>
    /// Kills needed since the last trigger before the next wave is queued.
    /// </summary>
    private int enemiesPerWave;

    /// <summary>
    /// Waves started so far. GenerateWave stops raising spawn flags once this reaches levelWaves.
    /// </summary>
    private int waveCounter;


    /// <summary>
    /// Spawn totals per type for the whole level. Update skips every type whose total is zero.
    /// </summary>
    private int totalPatrolEnemies;
    private int totalRPGEnemies;
    private int totalSniperEnemies;
    private int totalStaticEnemies;



    /// <summary>
    /// Enemies of each type spawned so far in the level. They are never reset, so a type stops
    /// spawning for good once its total is reached.
    /// </summary>
    private int counterPatrolEnemies;
    private int counterRPGEnemies;
    private int counterSniperEnemies;
    private int counterStaticEnemies;


    /// <summary>
    /// Per-wave share of each type, by integer division. Example: 7 patrol enemies over 3 waves
    /// gives 2 per wave, so the three waves spawn 6 of them.
    /// </summary>
    private int valuePatrolEnemiesForWave;
    private int valueRPGEnemiesForWave;
    private int valueSniperEnemiesForWave;
    private int valueStaticEnemiesForWave;

    /// <summary>
    /// GenerateWave raises every flag at the start of each wave. Update lowers a type's flag once
    /// that type's share for the wave has spawned.
    /// </summary>
    private bool patrolEnemy;
    private bool sniperEnemy;
    private bool staticEnemy;
    private bool rpgEnemy;

    /// <summary>
    /// Time.time of the latest spawn of any type. It starts at 0, so the first spawn waits until
    /// Time.time passes enemyDelay.
    /// </summary>
    private float lastEnemySpawnTime;

    float enemyDelay = 1.0f;

    /// <summary>
    /// Spawns of each type in the current wave. Update resets a counter to zero when that share is
    /// met and the flag is lowered.
    /// </summary>
    private int tempPatrolEnemyWaveCounter;
    private int tempSniperEnemyWaveCounter;
    private int tempStaticEnemyWaveCounter;
    private int tempRPGEnemyWaveCounter;

    /// <summary>
    /// Kills since the last wave trigger. SetEnemiesKilledCount compares it with enemiesPerWave.
    /// </summary>
    private int tempEnemiesKilledCounterForWave;

    /// <summary>
    /// Holds the last object passed to SetText.
    /// </summary>
    public GameObject collideObject;

    void Awake()
    {
        btn_Paused.onClick.AddListener(OnPause);
        btn_StartGame.onClick.AddListener(OnStartGame);
        // InitReferences must run first because it fills currentLevel, which InitGameManager
        // reads.
        InitReferences();
        InitGameManager();
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(instructionScreen.gameObject, true);

        // A stored sound pref of 1 mutes the AudioSource on the scene object named Sound.
        if (Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSoundKey).Equals(1))
        {
            GameObject.Find("Sound").GetComponent<AudioSource>().mute = true;
        }



        // actionCameraComponent's enabled state is checked each frame in Update to hide or show the
        // gameplay UI.
        actionCameraComponent = actionCamera.GetComponent<Camera>();


        // Found by name, so the object must be active at Awake for GameObject.Find to return it.
        uiGamePlay = GameObject.Find("GamePlayUI");
    }

    // Use this for initialization
    void Start()
    {
        // Runs after Awake, so playerStartsPosition has already been copied from the level
        // attributes.
        InitPlayer();

        // Shows the full level time before the countdown begins.
        levelTimer.text = Mathf.RoundToInt(levelTime).ToString();


    }


    // Update is called once per frame
    void Update()
    {
        // Nothing below runs until OnStartGame sets isStarted, and that includes the timer, the
        // HUD, spawning and the pause key.
        if (!isStarted)
            return;
        // PlayerHealth refreshes every HUD counter each frame, not only health.
        UpdateLevelTimer();
        PlayerHealth();

        // Each of the four spawn blocks follows the same rule. A type is spawned only while its
        // per-wave share is unmet and its level total is not reached. Across all types, spawns are
        // spaced at least enemyDelay seconds apart, since every spawn resets lastEnemySpawnTime.
        if (!totalPatrolEnemies.Equals(0))
        {
            if (patrolEnemy)
            {
                if (tempPatrolEnemyWaveCounter < valuePatrolEnemiesForWave)
                {
                    // Once one enemy spawns, lastEnemySpawnTime is reset, so later loop passes in
                    // the same frame fail the time check. At most one enemy appears per frame
                    // across all types.
                    for (int i = 0; i < valuePatrolEnemiesForWave; i++)
                    {
                        if (Time.time > lastEnemySpawnTime + enemyDelay)
                        {
                            if (counterPatrolEnemies < totalPatrolEnemies)
                            {
                                counterPatrolEnemies++;
                                GenerateEnemy(EnemyType.Patrolling);
                                lastEnemySpawnTime = Time.time;
                                tempPatrolEnemyWaveCounter++;
                                i++;
                            }

                        }


                    }
                }
                else
                {
                    // Share met: this type waits until the next GenerateWave raises its flag
                    // again.
                    patrolEnemy = false;
                    tempPatrolEnemyWaveCounter = 0;
                }

            }


        }




        if (!totalStaticEnemies.Equals(0))
        {
            if (staticEnemy)
            {
                if (tempStaticEnemyWaveCounter < valueStaticEnemiesForWave)
                {
                    for (int i = 0; i < valueStaticEnemiesForWave; i++)
                    {
                        if (Time.time > lastEnemySpawnTime + enemyDelay)
                        {
                            if (counterStaticEnemies < totalStaticEnemies)
                            {
                                counterStaticEnemies++;
                                GenerateEnemy(EnemyType.Static);
                                lastEnemySpawnTime = Time.time;
                                tempStaticEnemyWaveCounter++;
                                i++;
                            }

                        }

                    }
                }
                else
                {
                    staticEnemy = false;
                    tempStaticEnemyWaveCounter = 0;
                }

            }

         
        }

        if (!totalSniperEnemies.Equals(0))
        {
            if (sniperEnemy)
            {
                if (tempSniperEnemyWaveCounter < valueSniperEnemiesForWave)
                {
                    for (int i = 0; i < valueSniperEnemiesForWave; i++)
                    {
                        if (Time.time > lastEnemySpawnTime + enemyDelay)
                        {
                            if (counterSniperEnemies < totalSniperEnemies)
                            {
                                counterSniperEnemies++;
                                GenerateEnemy(EnemyType.Sniper);
                                lastEnemySpawnTime = Time.time;
                                tempSniperEnemyWaveCounter++;
                                i++;
                            }

                        }

                    }
                }
                else
                {
                    sniperEnemy = false;
                    tempSniperEnemyWaveCounter = 0;
                }

            }

           
        }

        if (!totalRPGEnemies.Equals(0))
        {
            if (rpgEnemy)
            {
                if (tempRPGEnemyWaveCounter < valueRPGEnemiesForWave)
                {
                    for (int i = 0; i < valueRPGEnemiesForWave; i++)
                    {
                        if (Time.time > lastEnemySpawnTime + enemyDelay)
                        {
                            if (counterRPGEnemies < totalRPGEnemies)
                            {
                                counterRPGEnemies++;
                                GenerateEnemy(EnemyType.RPG);
                                lastEnemySpawnTime = Time.time;
                                tempRPGEnemyWaveCounter++;
                                i++;
                            }

                        }

                    }
                }
                else
                {
                    rpgEnemy = false;
                    tempRPGEnemyWaveCounter = 0;
                }

            }

         

        }

        // The failure can start on either no health or no time. A win sets isGameOver, so neither
        // can overturn a completed level. LevelFailed itself ignores repeat starts.
        if ((playerDM.GetHp() <= 0 && !isGameOver) || (levelTime <= 0 && !isGameOver && !isGameComplete))
        {
            StartCoroutine(LevelFailed());
        }

        // The P key pauses through the same path as the pause button.
        if (ControlFreak2.CF2Input.GetKeyDown(KeyCode.P))
        {
            OnPause();
        }

       


        // The gameplay UI is hidden while the action camera's Camera is enabled and shown while it
        // is disabled. While the actionCamera object is inactive, the UI keeps its last state.
        if (actionCamera.activeInHierarchy)
        {
            if (actionCameraComponent.enabled)
            {
                uiGamePlay.SetActive(false);
            }
            else
            {
                uiGamePlay.SetActive(true);
            }

        }



    }

    /// <summary>
    /// Enemy kill callback
    /// </summary>
    public void SetEnemiesKilledCount()
    {
        enemiesKilledCounter++;
        tempEnemiesKilledCounterForWave++;
        // Every enemiesPerWave kills queue GenerateWave three seconds later, provided waves
        // remain. Example: with 4 per wave, the 4th and 8th kills each queue a wave.
        if (tempEnemiesKilledCounterForWave.Equals(enemiesPerWave))
        {
            tempEnemiesKilledCounterForWave = 0;
            if (waveCounter < levelWaves)
            {
                Invoke("GenerateWave", 3.0f);
            }
        }
        // Each kill starts its own completion check, and that check reads the counters one second
        // later.
        StartCoroutine(CheckIsLevelCompleted());
    }

    /// <summary>
    /// Tower kills only start a completion check. They leave enemiesKilledCounter, and so the kill
    /// target, unchanged.
    /// </summary>
    public void SetTowerEnemiesKilledCount()
    {
        towerEnemiesKilledCounter++;
        StartCoroutine(CheckIsLevelCompleted());
    }

    /// <summary>
    /// Compared with totalHeadShotKills once the kill target is reached.
    /// </summary>
    public void SetHeadshotCount()
    {
        headshotCounter++;
    }


    public void SetGunScope(bool value)
    {
        scope.SetActive(value);
    }

    /// <summary>
    /// Copies the current level's attributes into fields and works out each type's per-wave share
    /// from them.
    /// </summary>
    void InitGameManager()
    {
        playerStartsPosition = currentLevel.playerStartsPosition;
        levelTime = currentLevel.levelTime;
        levelObjective = currentLevel.levelObjective;
        levelWonCash = currentLevel.levelWonCash;
        levelFailedCash = currentLevel.levelFailedCash;
        totalEnemiesToKill = currentLevel.totalEnemiesToKill;
        totalHeadShotKills = currentLevel.totalHeadShotkills;

        levelWaves = currentLevel.levelWaves;
        enemiesPerWave = currentLevel.enemiesPerWave;

        totalPatrolEnemies = currentLevel.patrollingEnemies;
        totalStaticEnemies = currentLevel.staticEnemies;
        totalRPGEnemies = currentLevel.rPGEnemies;
        totalSniperEnemies = currentLevel.sniperEnemies;


        valuePatrolEnemiesForWave = totalPatrolEnemies / levelWaves;
        valueStaticEnemiesForWave = totalStaticEnemies / levelWaves;
        valueSniperEnemiesForWave = totalSniperEnemies / levelWaves;
        valueRPGEnemiesForWave = totalRPGEnemies / levelWaves;


        // Levels with no headshot target hide the headshot HUD element.
        if (totalHeadShotKills.Equals(0))
        {
            headShotObject.SetActive(false);
        }

    }

    /// <summary>
    /// The stored level number is 1-based, so stored 3 reads levels[2]. The instruction screen
    /// receives this level's name and objective before Awake shows it.
    /// </summary>
    void InitReferences()
    {
        currentLevelIndex = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey);
        levelManager = FindObjectOfType<LevelManager>();
        Debug.Log("currentLevelIndex : " + currentLevelIndex);
        currentLevel = levelManager.GetLevelAttributes(currentLevelIndex - 1);
        instructionScreen.SetScreenAttributes(currentLevel.levelName, currentLevel.levelObjective);
    }

    /// <summary>
    /// Time.deltaTime is scaled, so the timer stands still while OnPause holds Time.timeScale at 0.
    /// The display rounds, so 0.4 seconds left shows 0 while the level is still running.
    /// </summary>
    void UpdateLevelTimer()
    {
        levelTime = levelTime - Time.deltaTime;

        levelTimer.text = Mathf.RoundToInt(levelTime).ToString();

    }

    IEnumerator CheckIsLevelCompleted()
    {

        // The counters are read after this wait, so kills and headshots made during that second
        // are included.
        yield return new WaitForSeconds(1.0f);

        // The level ends only when kills exactly equal the target, and only once: a kill after the
        // level has ended starts nothing. A level whose spawn totals never reach totalEnemiesToKill
        // can end only on time or health.
        if (!isGameOver && enemiesKilledCounter.Equals(totalEnemiesToKill))
        {
            if (totalHeadShotKills > 0)
            {
                // Reaching the kill target with fewer headshots than required fails the level
                // instead of completing it.
                if (headshotCounter.Equals(totalHeadShotKills) || headshotCounter >= totalHeadShotKills)
                {
                    // This also stops every other pending completion check, so only this check
                    // starts an ending.
                    StopAllCoroutines();
                    StartCoroutine(LevelCompleted());
                }
                else
                {
                    StopAllCoroutines();
                    StartCoroutine(LevelFailed());
                }

            }
            else
            {
                StopAllCoroutines();
                StartCoroutine(LevelCompleted());
            }

        }

       
    }

    IEnumerator LevelFailed()
    {

        // This guard makes the fail screen, analytics and OnGameFailed run once, and not after a
        // win, however many callers start this coroutine.
        if (!isGameOver)
        {
            isGameOver = true;
        }
        else
        {
            yield break;
        }


        Zalrotro.IntegrationManager.Instance.UpdateAnalytics("LevelFailed");
        // The end screen appears one second after the result is set. isGameOver is already true by
        // then, so nothing else can end the level in between.
        yield return new WaitForSeconds(1.0f);
        // The failed screen receives the level's failed cash together with the kill and headshot
        // totals.
        gameEndScreen.SetScreenAttributes(gameFailed, false, currentLevel.levelFailedCash, enemiesKilledCounter, headshotCounter);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(gameEndScreen.gameObject, true);



        Zalrotro.IntegrationManager.Instance.OnGameFailed();
    }

    /// <summary>
    /// Sets both flags at once, so Update's time check and LevelFailed's guard ignore the level
    /// from here on. The next level is unlocked before the one-second delay.
    /// </summary>
    IEnumerator LevelCompleted()
    {

        isGameComplete = true;
        isGameOver = true;
        UnlockNextLevel();
        Zalrotro.IntegrationManager.Instance.UpdateAnalytics("LevelComplete");

        yield return new WaitForSeconds(1.0f);
        gameEndScreen.SetScreenAttributes(gameCompleted, true, currentLevel.levelWonCash, enemiesKilledCounter, headshotCounter);
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(gameEndScreen.gameObject, true);
        Zalrotro.IntegrationManager.Instance.OnGameCompleted();
    }

    void UnlockNextLevel()
    {
        int gameSelectedLevel = Singleton<GameConfiguration>.Instance.GetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey);
        // The next level's unlock key is gameLevelKey followed by its 1-based number. Example:
        // finishing level 3 writes key+"4" = 1 and also makes 4 the selected level, unless level 3
        // is the last level, which then stays selected.
        gameSelectedLevel++;
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameLevelKey + gameSelectedLevel, 1);
        Debug.Log(gameSelectedLevel);
        Singleton<GameConfiguration>.Instance.SetGameIntPrefsValue(Singleton<GameConfiguration>.Instance.gameSelectedLevelKey, Mathf.Min(gameSelectedLevel, levelManager.GetLevelsCount()));
    }

    /// <summary>
    /// Caches the player's DamageManager, which Update and PlayerHealth read every frame, and moves
    /// the player to the level's start point.
    /// </summary>
    void InitPlayer()
    {
        playerDM = player.GetComponent<DamageManager>();
        player.transform.position = playerStartsPosition.position;
    }

    /// <summary>
    /// Sets Time.timeScale to 0, which freezes the level timer and the Time.time-based spawn
    /// spacing. It also hides the action camera and shows the pause screen.
    /// </summary>
    void OnPause()
    {
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(actionCamera, false);
        Time.timeScale = 0.0f;
        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(pauseScreen, true);
        Zalrotro.IntegrationManager.Instance.OnGamePause();
        Zalrotro.IntegrationManager.Instance.UpdateAnalytics("pauseScreen");
    }

    /// <summary>
    /// Refreshes all HUD counters, not only health. The clip texts come from whichever Gun
    /// FindObjectOfType returns on each call.
    /// </summary>
    public void PlayerHealth()
    {
        
            txt_playerHealth.text = playerDM.GetHp().ToString();
            txt_totalEnemies.text = totalEnemiesToKill.ToString();
            txt_enemiesCount.text = enemiesKilledCounter.ToString();
            txt_ClipSize.text = FindObjectOfType<Gun>().ClipSize.ToString();
            txt_BulletsLeft.text = FindObjectOfType<Gun>().Clip.ToString();
            txt_TotalHeadShot.text = totalHeadShotKills.ToString();
            txt_valueHeadShot.text = headshotCounter.ToString();
        
    }

    /// <summary>
    /// Starts the first wave at once: GenerateWave raises the spawn flags, and Update begins
    /// spawning now that isStarted is true.
    /// </summary>
    void OnStartGame()
    {
        isStarted = true;
        GenerateWave();
        levelManager.InitLevelObject(currentLevelIndex - 1);

        Singleton<GameConfiguration>.Instance.SetGameObjectStatus(instructionScreen.gameObject, false);
        Singleton<GameConfiguration>.Instance.PlayButtonSound();
    }

    /// <summary>
    /// Fails the level through the same guarded LevelFailed path used for running out of time or
    /// health.
    /// </summary>
    public void EnemyAtSavedPoint()
    {
        StartCoroutine(LevelFailed());
    }

    /// <summary>
    /// From the second wave on, spawn points and waypoints are freed before new spawns. Cover
    /// points and static target points stay taken.
    /// </summary>
    void GenerateWave()
    {
        if (waveCounter > 0)
        {
            levelManager.ResetIndexStats();
        }


        // Raises all four spawn flags, including those of types with a zero total, which Update
        // skips. The banner shows the 1-based wave number for two seconds.
        if (waveCounter < levelWaves)
        {
            waveCounter++;
            patrolEnemy = true;
            sniperEnemy = true;
            staticEnemy = true;
            rpgEnemy = true;

            txt_levelWaveCount.text = "Wave " + waveCounter.ToString();
            txt_levelWaveCount.gameObject.SetActive(true);
            Invoke("DisableWaveText", 2.0f);
        }


    }

    void DisableWaveText()
    {
        txt_levelWaveCount.gameObject.SetActive(false);
    }

    /// <summary>
    /// LevelManager supplies a free spawn point for the type. The new object is named after the
    /// type, for example Sniper, and SetReady hands it this manager and the type.
    /// </summary>
    void GenerateEnemy(EnemyType type)
    {

        int i = Random.Range(0, enemy.Length);

        Vector3 pos = levelManager.GetPosForEnemy(type);

        var spawnedEnemy = Instantiate(enemy[i], pos, Quaternion.identity);

        spawnedEnemy.name = type.ToString();



        spawnedEnemy.GetComponent<NewEnemy>().SetReady(this, type);
        switch (type)
        {
            case EnemyType.Patrolling:

                break;
            case EnemyType.Sniper:

                break;
            case EnemyType.Static:

                break;
            case EnemyType.RPG:
                break;
        }
    }

    /// <summary>
    /// These three methods pass enemies through to LevelManager's shared point pools. Each call
    /// marks the returned entry as taken, and GetCoverPoint can return null when no free point is
    /// far enough away.
    /// </summary>
    public WayPointsContainer GetWayPoints()
    {
        return levelManager.GetWayPoints();
    }

    public Transform GetCoverPoint(Vector3 pos, float range)
    {
        return levelManager.GetCoverPoint(pos, range);
    }

    public Transform GetTargetPointForStatic()
    {
        return levelManager.GetTargetPointForStatic();
    }


    /// <summary>
    /// Shows the name and tag for two seconds and stores obj in collideObject. A second call within
    /// those two seconds leaves the first Clear pending, so the newer text can vanish early.
    /// </summary>
    public void SetText(string name,string tag,GameObject obj)
    {

        collideObject = obj;

        txt_info.text = "name : "+name +"   tag : "+tag;
        Invoke("Clear", 2f);
    }
    void Clear()
    {
        txt_info.text = string.Empty;
    }

    /// <summary>
    /// Counts only wave-enemy kills, not tower kills.
    /// </summary>
    public int GetEnemiesKillCount()
    {
        return enemiesKilledCounter;
    }
    public int GetTotalEnemiesCount()
    {
        return totalEnemiesToKill;
    }

}

/// <summary>
/// Per-level settings that LevelManager holds in its levels array and InitGameManager copies.
/// levelWaves must be non-zero, and the four enemy counts are split across waves by integer
/// division.
/// </summary>
[System.Serializable]
public class GameLevelAttributes
{

    public string levelName;
    public Transform playerStartsPosition;
    public string levelObjective;
    public float levelTime;
    public int levelWonCash;
    public int levelFailedCash;
    public int totalEnemiesToKill;
    public int totalHeadShotkills;
    public int levelWaves;
    public int enemiesPerWave;

    public int patrollingEnemies;
    public int staticEnemies;
    public int sniperEnemies;
    public int rPGEnemies;


}
