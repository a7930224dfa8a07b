/*
 * Runs one level until it is won or lost. ProjectileManager events count the local player's throws
 * and flag hits on the player. Each fixed update checks whether every Character in the current
 * playroom is down; a win is scored, stored in the level's LevelData and the game manager's
 * lastLevelScoreData, and answered with the complete event, while the player's health reaching
 * zero sends the fail event. OnStop removes the listeners OnStart adds, so the two must pair.
 */
using UnityEngine;

public class MonitorLevelAction : AbstractAction
{
    // ========= CONSTRUCTORS =========

    public MonitorLevelAction()
    {

    }

    // ========= PRIVATE / PROTECTED PROPERTIES =========

    private GameManager _gameManager;
    private string _completeEventName = string.Empty;
    private string _failEventName = string.Empty;
    private AudioSource _music;

    private bool isCheckingHealth;
    private LevelScoreData levelScoreData = new LevelScoreData();
    /// <summary>
    /// Counts only throws by the local player; it is the divisor of the offense score.
    /// </summary>
    private float throwCount;
    private float enemyHpCount;
    /// <summary>
    /// Time budget compared with elapsedTime, which sums Time.deltaTime.
    /// </summary>
    private float targetTime;
    private float elapsedTime;

    // ========= PROTECTED METHODS =========

    /// <summary>
    /// Executes when action starts.
    /// </summary>
    protected override void OnStart()
    {
        // add event listeners
        ProjectileManager.OnProjectileSent += ProjectileSentHandler;
        ProjectileManager.OnProjectileHit += ProjectileHitHandler;

        // initialize count
        levelScoreData.level = _gameManager.currentLevelIndex;
        throwCount = 0;
        enemyHpCount = 0;
        // Base budget of 10 plus 40 per Character below, so three characters give a target of 130.
        targetTime = 10;
        elapsedTime = 0;

        // init hp count
        foreach (AbstractPlayroomItem playroomItem in _gameManager.currentPlayroom.children) {
            if (playroomItem.gameObject.tag == "Character") {
                // get the sum of all enemy hp
                AbstractPlayerContainer npcContainer = playroomItem.gameObject.GetComponent<AbstractPlayerContainer>();

                // Sums starting health, not current health, as the baseline the throws are
                // measured against.
                enemyHpCount += npcContainer.defaultHealth;
                targetTime += 40;
            }
        }

        AudioManager.StopAllAudioSources();
        _music = AudioManager.PlayClipAtPosition("Theme_001", _gameManager.localPlayerContainer.transform.position);
        AudioManager.SetVolume(AudioManager.DEFAULT_VOLUME);

        Collider col = _gameManager.localPlayerContainer.GetComponent<Collider>();
        // The player's collider is switched on for the level when the player has one.
        if (col != null) { col.enabled = true; }

        isCheckingHealth = false;
    }

    /// <summary>
    /// Executed when action stops/ends.
    /// </summary>
    protected override void OnStop()
    {
        // remove audio
        AudioManager.StopAudioSource(_music);

        // remove event listeners
        ProjectileManager.OnProjectileSent -= ProjectileSentHandler;
        ProjectileManager.OnProjectileHit -= ProjectileHitHandler;

        _music = null;
    }

    protected override void OnDestroy()
    {
        _gameManager = null;
    }

    /// <summary>
    /// Executed every time fixed update refreshes.
    /// </summary>
    protected override void OnFixedUpdate()
    {
        elapsedTime += Time.deltaTime;


        // checks for all enemies health to determine win state
        bool isWin = true;
        foreach (AbstractPlayroomItem playroomItem in _gameManager.currentPlayroom.children) {
            if(playroomItem.gameObject.tag == "Character") {
                AbstractPlayerContainer npcContainer = playroomItem.gameObject.GetComponent<AbstractPlayerContainer>();
                if(npcContainer.health > 0) {
                    isWin = false;
                    break;
                }
            }
        }

        // if all enemies are defeated
        if (isWin) {
            TallyWinScore();

            if (_completeEventName != null) {
                GenericEventArgs gameManagerEventArgs = new GenericEventArgs(_completeEventName);
                _gameManager.HandleEvent(this, gameManagerEventArgs);
            }
            Stop();
        }

        // Health is checked here, on the fixed update after a hit raised the flag, and the flag is
        // cleared so one check covers all hits since the last update.
        if (isCheckingHealth) {
            CheckHealth();
            isCheckingHealth = false;
        }
    }

    // event handlers
    private void ProjectileSentHandler(GameObject sender)
    {
        if(_gameManager.localPlayerContainer != null && sender == _gameManager.localPlayerContainer.gameObject){
            throwCount += 1;
        }
    }

    private void ProjectileHitHandler(GameObject sender, GameObject collided)
    {
        if (_gameManager.localPlayerContainer != null && collided == _gameManager.localPlayerContainer.gameObject) {
            // Only marks that the player was hit; CheckHealth runs from OnFixedUpdate.
            isCheckingHealth = true;
        }
    }

    // private methods
    private void CheckHealth()
    {
        // if the health of the player runs out, fail
        if(_gameManager.localPlayerContainer.health <= 0) {
            if (_failEventName != null) {
                GenericEventArgs gameManagerEventArgs = new GenericEventArgs(_failEventName);
                _gameManager.HandleEvent(this, gameManagerEventArgs);
            }
            Stop();
        }
    }

    private void TallyWinScore()
    {
        float scorePerTally = 3;

        // offense score
        float effectivity = throwCount > 0 ? enemyHpCount / throwCount : 1;
        float offenseScore = effectivity / 0.5f;
        if (offenseScore >= 1) { offenseScore = 1; }
        else if (offenseScore < 0.5f) { offenseScore = 0.5f; }

        // 1 star = 100% throw effectivity or less
        this.levelScoreData.offenseScore = offenseScore / scorePerTally;


        // defense score
        float defense = _gameManager.localPlayerContainer.health / _gameManager.localPlayerContainer.defaultHealth;
        if (defense >= 1) { defense = 1; }
        else if (defense < 0.1f) { defense = 0.1f; }

        // 1 star = 100% health or less
        this.levelScoreData.defenseScore = defense / scorePerTally;

        
        // time score
        float speed = targetTime / this.elapsedTime;
        if (speed >= 1) { speed = 1; }
        else if (speed < 0.1f) { speed = 0.1f; }

        // 1 star = complete within time target or less
        this.levelScoreData.timeScore = speed / scorePerTally;

        // The three clamped values sum to between 0.7 and 3 and are floored to 0 to 3 stars: 1 +
        // 0.5 + 0.5 gives 2, and 3 needs all three at 1. The stored component scores are these
        // values divided by three.
        int score = Mathf.FloorToInt(offenseScore + defense + speed);
        SetScore(score);

        this._gameManager.lastLevelScoreData = levelScoreData;
    }

    private void SetScore(int score)
    {
        // Writes to the entry at currentLevelIndex; hiscore rises only when the new score is
        // strictly greater.
        LevelData levelData = _gameManager.gameData.levelDatas[_gameManager.currentLevelIndex];

        levelData.lastScore = score;

        if (levelData.lastScore > levelData.hiscore){
            levelData.hiscore = levelData.lastScore;
        }
    }

    // ========= PUBLIC / STATIC METHODS =========
    public static MonitorLevelAction Create(GameManager gameManager, GameManagerStateEventType completeEventType, GameManagerStateEventType failEventType)
    {
        MonitorLevelAction instance = new MonitorLevelAction();
        instance._gameManager = gameManager;

        // A null event type leaves the matching name empty.
        if (completeEventType != null) {
            instance._completeEventName = completeEventType.ToString();
        }
        if (failEventType != null) {
            instance._failEventName = failEventType.ToString();
        }
        return instance;
    }
}
