/*
 * Spawns the waves of gulls or bats, the bonus pickups and the bosses, using distance travelled
 * (Player.PLAYER_DELTA_X per frame) rather than time. Update runs preset, group and spawn
 * countdowns, and when a spawn is due newSpawn marks a gate in a nine-cell vertical grid and fills
 * empty cells from a pool of 50 Gull instances. Bonus pickups alternate between two reused
 * objects. They are placed where two neighbouring cells are not full. Boss battles start at fixed
 * distance intervals through the spawnBoss coroutine, while _Restart, _Boss and _TurboEnd take
 * message objects after Awake calls Messenger.instance.Listen for "boss" and "player".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// One wave pattern; all intervals are in distance units because Spawner counts them down by
/// Player.PLAYER_DELTA_X.
/// </summary>
[System.Serializable]
public class SpawnPreset
{
    /// <summary>
    /// Number of spawns before a pause of _groupInterval is added to the group timer.
    /// </summary>
    public int _spawnsPerGroup;
    
    public float _groupInterval;
    
    public float _spawnInterval;
    
    /// <summary>
    /// Gulls requested per spawn; Spawner caps this at the grid size, so presets passing
    /// _spawnGridSize fill every non-gate cell.
    /// </summary>
    public int _instancesPerSpawn;
    
    /// <summary>
    /// Fraction of the grid kept open as a gate; 0.55 on 9 cells gives ceil(4.95) = 5 cells.
    /// </summary>
    public float _gateSize;
    
    /// <summary>
    /// Maximum vertical drift per spawn, as a fraction of screen height.
    /// </summary>
    public float _maxYOffset;
    
    public float _instanceMaxXOffset;
    
    /// <summary>
    /// Parameters come in a different order than the fields: the spawn interval comes first and the
    /// group interval second.
    /// </summary>
    public SpawnPreset(float spawnInterval, float groupInterval, int spawnsPerGroup, int instancesPerSpawn, float gateSize, float maxYOffset, float instanceMaxXOffset) {
        _spawnInterval = spawnInterval;
        _groupInterval = groupInterval;
        _spawnsPerGroup = spawnsPerGroup;
        _instancesPerSpawn = instancesPerSpawn;
        _gateSize = gateSize;
        _maxYOffset = maxYOffset;
        _instanceMaxXOffset = instanceMaxXOffset;
    }
}

[System.Serializable]
public class Spawner : MonoBehaviour
{
    public Transform _birdToSpawn;
    
    public Transform _batToSpawn;
    
    public Transform _bonusToSpawn;
    
    public Transform[] _bosses;
    
    public int _bossCombinationsStartIndex;
    
    /// <summary>
    /// Pool reused round-robin by activateGull; it is filled in Start, so _birdInstancesAmount must
    /// be set before then.
    /// </summary>
    private Gull[] _birdInstances;
    
    private int _birdInstancesAmount;
    
    private int _birdIndex;
    
    public BossCounter _bossCounter;
    
    /// <summary>
    /// Two bonus instances reused in turn; _lastBonusObjectSpawned toggles between 0 and 1.
    /// </summary>
    private Transform[] _bonusObjectToSpawn;
    
    private int _lastBonusObjectSpawned;
    
    private int _spawnGridSize;
    
    /// <summary>
    /// Grid height in world units; with 9 cells each cell is 1 unit tall.
    /// </summary>
    private float _screenHeight;
    
    private float _bonusTime;
    
    /// <summary>
    /// Distance after a (re)start during which no waves spawn; each _Restart lowers it by 10, down
    /// to 0.
    /// </summary>
    private float _freeTime;
    
    private float _spawnTimer;
    
    private float _groupTimer;
    
    private int _spawnsThisGroup;
    
    private float _bonusSpawnTimer;
    
    private bool _spawnBonusNext;
    
    private SpawnPreset[] _spawnPresets;
    
    private SpawnPreset _currentPreset;
    
    private int PRESET_gates1;
    
    private int[] _spawnGrid;
    
    private int GRID_EMPTY;
    
    private int GRID_GATE;
    
    private int GRID_FULL;
    
    private int _lastGatePos;
    
    /// <summary>
    /// Carried vertical drift of the gate, kept under one cell by initSpawnGrid and cleared while
    /// the group timer runs.
    /// </summary>
    private float _currentYOffset;
    
    private int _presetsPassed;
    
    private float _presetTimer;
    
    private int _lastPreset;
    
    /// <summary>
    /// Static so that getBossCountDown can read it; it is the distance at which the current boss
    /// battle ends.
    /// </summary>
    private static int _bossFleeDistance;
    
    private int _nextBossDistance;
    
    private bool _boss;
    
    private bool _waitForTurboEnd;
    
    private bool _spawnBossAfterTurbo;
    
    public int _distanceBetweenBossBattleAndNextBoss;
    
    public int _bossBattleMaxDistance;
    
    public static float X;
    
    /// <summary>
    /// GRID_EMPTY is left at its default of 0, so a new grid array already counts as empty.
    /// </summary>
    public Spawner() {
        _bossCombinationsStartIndex = 5;
        _birdInstancesAmount = 50;
        _spawnGridSize = 9;
        _screenHeight = 9;
        _bonusTime = 20;
        _freeTime = 40;
        GRID_GATE = 1;
        GRID_FULL = 2;
        _distanceBetweenBossBattleAndNextBoss = 400;
        _bossBattleMaxDistance = 250;
    }
    
    public virtual void Start() {
        _birdInstances = (new Gull[_birdInstancesAmount]);
        for (int i = 0; i < _birdInstancesAmount; i++) {
            Transform gullTransform = UnityEngine.Object.Instantiate(_birdToSpawn, Vector3.zero, Quaternion.identity) as Transform;
            _birdInstances[i] = gullTransform.gameObject.GetComponent(typeof(Gull)) as Gull;
        }
    }
    
    public virtual void Awake() {
        _nextBossDistance = _distanceBetweenBossBattleAndNextBoss;
        // Index 0 is only used at (re)start, or in ten-waves mode when _presetsPassed is a
        // multiple of 11; the random mode picks from index 4 upward.
        _spawnPresets = (new SpawnPreset[] {
            new SpawnPreset(14, 0, 3, 1, 0, 0, 1.6f), 
            new SpawnPreset(3.5f, 0, 3, 1, 0, 0, 1.6f), 
            new SpawnPreset(2, 0, 3, _spawnGridSize, 0.55f, 0.15f, 0.6f), 
            new SpawnPreset(1.5f, 11, 2, _spawnGridSize, 0.3f, 0, 0), 
            new SpawnPreset(3, 0, 3, 2, 0.25f, 0.11f, 1), 
            new SpawnPreset(2f, 0, 3, _spawnGridSize, 0.4f, 0.1f, 0.6f), 
            new SpawnPreset(3, 0, 3, 3, 0.25f, 0.11f, 1), 
            new SpawnPreset(2.1f, 9, 4, _spawnGridSize, 0.25f, 0, 0), 
            new SpawnPreset(3, 10, 10, 4, 0.3f, 0.2f, 1), 
            new SpawnPreset(3.5f, 0, 3, 2, 0, 0, 1.6f), 
            new SpawnPreset(3f, 0, 3, _spawnGridSize, 0.25f, 0.125f, 0.5f)});
        _currentPreset = _spawnPresets[0];
        _lastGatePos = -1;
        _spawnGrid = (new int[_spawnGridSize]);
        for (int i = 0; i < _spawnGridSize; i++) {
            _spawnGrid[i] = GRID_EMPTY;
        }
        ResetSpawnTimer();
        _bonusSpawnTimer = _bonusTime;
        Messenger.instance.Listen("boss", this);
        Messenger.instance.Listen("player", this);
        _bonusObjectToSpawn = (new Transform[] {
            UnityEngine.Object.Instantiate(_bonusToSpawn, transform.position, Quaternion.identity) as Transform, 
            UnityEngine.Object.Instantiate(_bonusToSpawn, transform.position, Quaternion.identity) as Transform});
        // Awake calls _Restart once, so the first run already starts with _freeTime at 30, not 40.
        _Restart(null);
    }
    
    /// <summary>
    /// With interval 650 (250 + 400), a CONTINUE_DISTANCE of 0 gives i = floor(250 / 650) = 0 and
    /// the first boss at 400, and 1000 gives i = floor(1250 / 650) = 1 and the next boss at 1050.
    /// </summary>
    public virtual void _Restart(MessageRestart message) {
        _currentPreset = _spawnPresets[0];
        _presetsPassed = 0;
        _presetTimer = 0;
        _lastPreset = 0;
        _freeTime = Mathf.Max((_freeTime - 10), 0);
        _boss = (_waitForTurboEnd = false);
        int interval = (_bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss);
        int i = Mathf.FloorToInt(((Player.CONTINUE_DISTANCE + _bossBattleMaxDistance) / interval));
        _nextBossDistance = (((i + 1) * interval) - _bossBattleMaxDistance);
    }
    
    /// <summary>
    /// In random mode, index = min(7, floor(passed * 0.35)) plus a random offset 0..3. For example,
    /// passed = 6 gives index 2, so presets 2..5. The offset is bumped once to avoid repeating
    /// _lastPreset. The highest reachable index is 7 + 3 = 10.
    /// </summary>
    public virtual void setNewPreset() {
        _presetsPassed++;
        // Each new preset starts with a 5-unit pause before its first spawn.
        _groupTimer = 5;
        _presetTimer = 0;
        if (Player.TEN_WAVES_MODE) {
            int preset = (_presetsPassed % _spawnPresets.Length);
            _currentPreset = _spawnPresets[preset];
        } else {
            int presetMin = 4;
            int index = Mathf.Min(((_spawnPresets.Length - presetMin)), Mathf.FloorToInt((_presetsPassed * 0.35f)));
            int offset = Mathf.FloorToInt(UnityEngine.Random.Range(0, presetMin));
            if (((offset + index) == _lastPreset)) {
                offset = ((offset + 1) % presetMin);
            }
            _currentPreset = _spawnPresets[(offset + index)];
            _lastPreset = (offset + index);
        }
    }
    
    public virtual void Update() {
        Spawner.X = transform.position.x;
        if (!Player.IS_ALIVE) {
            return;
        }
        // Regular waves are suspended during a boss battle, while waiting for turbo to end, and
        // within _freeTime of the continue point.
        if (((((!_boss && !_waitForTurboEnd)) && ((Player.DISTANCE - Player.CONTINUE_DISTANCE) > _freeTime)))) {
            _presetTimer += Player.PLAYER_DELTA_X;
            if ((_presetTimer > 80)) {
                setNewPreset();
            }
            // While paused, the gate position and drift are reset so the next group picks a fresh
            // gate.
            if ((_groupTimer > 0)) {
                _lastGatePos = -1;
                _currentYOffset = 0;
                _groupTimer -= Player.PLAYER_DELTA_X;
            }
            bool groupTimerWaiting = ((_groupTimer <= 0));
            // The spawn countdown only runs after the group pause. A group interval of 0 adds
            // nothing, so spawns continue without a break.
            if ((groupTimerWaiting && _spawnTimer > 0)) {
                _spawnTimer -= Player.PLAYER_DELTA_X;
                if ((_spawnTimer <= 0)) {
                    newSpawn();
                    ResetSpawnTimer();
                    _spawnsThisGroup++;
                    if ((_spawnsThisGroup >= _currentPreset._spawnsPerGroup)) {
                        _spawnsThisGroup = 0;
                        _groupTimer += _currentPreset._groupInterval;
                    }
                }
            }
        }
        // The bonus timer may go negative and keeps going until spawnBonus succeeds, because only
        // a successful placement resets it to _bonusTime.
        _bonusSpawnTimer -= Player.PLAYER_DELTA_X;
        if ((_bonusSpawnTimer <= 0)) {
            // No bonus in the first 50 units of a boss battle (more than 200 of 250 remaining) or
            // within 25 units of the next boss. Otherwise it spawns at once during a long pause or
            // the free stretch, or is deferred to newSpawn through _spawnBonusNext.
            if (! ((_boss && ((_bossFleeDistance - Player.DISTANCE) > (_bossBattleMaxDistance - 50))))) {
                if (! ((Player.DISTANCE >= (_nextBossDistance - 25)))) {
                    if ((_groupTimer > 4 || (Player.DISTANCE - Player.CONTINUE_DISTANCE) < _freeTime)) {
                        spawnBonus();
                    } else {
                        _spawnBonusNext = true;
                    }
                }
            }
        }
        // spawnBoss advances _nextBossDistance before its first yield, so this does not start a
        // second coroutine on the next frame.
        if (((Player.DISTANCE >= _nextBossDistance && !Player.TEN_WAVES_MODE))) {
            StartCoroutine(spawnBoss());
        } else  if ((_boss && (Player.DISTANCE >= _bossFleeDistance))) {
            new MessageBoss(false);
        }
        if (_boss) {
            // Counter scale runs from 1 at battle start to 0 at the flee distance.
            _bossCounter.setScale(((_bossFleeDistance - Player.DISTANCE) / _bossBattleMaxDistance));
        }
    }
    
    /// <summary>
    /// True during the first 50 units of a 250-unit battle.
    /// </summary>
    public static bool getBossCountDown() {
        return ((_bossFleeDistance - Player.DISTANCE) >= 200);
    }
    
    public virtual void _TurboEnd(MessageTurboEnd message) {
        _waitForTurboEnd = false;
        if (_spawnBossAfterTurbo) {
            doSpawnBoss();
        }
    }
    
    public virtual void _Boss(MessageBoss message) {
        if ((! message._on)) {
            // A boss ended before the flee distance leaves regular waves paused until _TurboEnd.
            if ((_boss && (Player.DISTANCE < _bossFleeDistance))) {
                _waitForTurboEnd = true;
            }
            _boss = false;
            _bossCounter.setScale(0);
        }
    }
    
    /// <summary>
    /// The grid is emptied and the boss distances updated before the delay, so Update sees the new
    /// values on the next frame.
    /// </summary>
    public virtual System.Collections.IEnumerator spawnBoss() {
        emptySpawnGrid();
        _groupTimer = 5;
        _bossFleeDistance = (_nextBossDistance + _bossBattleMaxDistance);
        _nextBossDistance = (_nextBossDistance + (_bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss));
        _boss = true;
        new MessageBoss(true);
        yield return new WaitForSeconds(1.3f);
        // If turbo is active after the delay, spawning is deferred to _TurboEnd through
        // _spawnBossAfterTurbo.
        if (Player.IS_TURBO) {
            _spawnBossAfterTurbo = true;
        } else {
            doSpawnBoss();
        }
    }
    
    public virtual void doSpawnBoss() {
        _spawnBossAfterTurbo = false;
        // The battle number comes from distance: near 400, floor(650 / 650) - 1 = 0, and near 1050
        // it is 1.
        int bossIndex = (Mathf.FloorToInt(((Player.DISTANCE + _bossBattleMaxDistance) / ((_bossBattleMaxDistance + _distanceBetweenBossBattleAndNextBoss)))) - 1);
        if ((bossIndex >= _bossCombinationsStartIndex)) {
            int combinations = (_bosses.Length - _bossCombinationsStartIndex);
            // Past the start index the entries from there on repeat. For example, with 8 bosses,
            // index 7 maps to 7 and index 8 maps to (3 % 3) + 5 = 5.
            bossIndex = (((bossIndex - _bossCombinationsStartIndex) % combinations) + _bossCombinationsStartIndex);
        }
        doSpawn(5, (_bosses[(bossIndex % _bosses.Length)]));
    }
    
    public virtual void spawnBonus() {
        int spawnPos = Mathf.FloorToInt((UnityEngine.Random.value * _spawnGridSize));
        bool expanded = false;
        {
            int attempt = 0;
            for (; (attempt < (_spawnGridSize - 1)); attempt++) {
                // The step mod 8 keeps spawnPos in 0..7, so spawnPos + 1 stays inside the grid;
                // eight attempts check each pair once.
                spawnPos = ((spawnPos + 1) % ((_spawnGridSize - 1)));
                if ((((_spawnGrid[spawnPos] != GRID_FULL) && (_spawnGrid[(spawnPos + 1)] != GRID_FULL)))) {
                    expanded = true;
                    break;
                }
            }
        }
        if (expanded) {
            float ySize = (_screenHeight / _spawnGridSize);
            // Cell 3 gives Y = 3.5 plus the current drift, measured downward from the spawner.
            float Y = ((ySize * (spawnPos + 0.5f)) + _currentYOffset);
            float offsetX = UnityEngine.Random.Range(( -_currentPreset._instanceMaxXOffset), _currentPreset._instanceMaxXOffset);
            Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X) + offsetX,(transform.position.y - Y),transform.position.z);
            _lastBonusObjectSpawned = ((_lastBonusObjectSpawned + 1) % 2);
            _bonusObjectToSpawn[_lastBonusObjectSpawned].gameObject.active = true;
            _bonusObjectToSpawn[_lastBonusObjectSpawned].position = pos;
            _spawnBonusNext = false;
            _bonusSpawnTimer = _bonusTime;
        }
    }
    
    public virtual void ResetSpawnTimer() {
        _spawnTimer = _currentPreset._spawnInterval;
    }
    
    public virtual void emptySpawnGrid() {
        int gridSize = _spawnGrid.Length;
        for (int i = 0; i < gridSize; i++) {
            _spawnGrid[i] = GRID_EMPTY;
        }
    }
    
    public virtual void initSpawnGrid() {
        int gridSize = _spawnGrid.Length;
        emptySpawnGrid();
        // Gate width rounds up; a gate size of 0 gives no gate cells.
        int gateSize = Mathf.CeilToInt((_currentPreset._gateSize * gridSize));
        int startPos;
        // Within one group, every spawn reuses the gate chosen by the first spawn.
        if ((_lastGatePos >= 0)) {
            startPos = _lastGatePos;
        } else {
            int maxPos = (gridSize - gateSize);
            // The integer Random.Range excludes its maximum, so with a 5-cell gate the start is
            // 0..3 and the gate fits.
            startPos = Mathf.FloorToInt(UnityEngine.Random.Range(0, maxPos));
            _lastGatePos = startPos;
        }
        int endPos = (startPos + gateSize);
        float offsetY = (_currentPreset._maxYOffset * _screenHeight);
        float Y = (_currentYOffset + UnityEngine.Random.Range(( -offsetY), offsetY));
        float spawnGridYSize = (_screenHeight / _spawnGridSize);
        // Whole cells of drift move the gate, and only the remainder stays in _currentYOffset. Y =
        // 1.7 shifts the gate one cell down and keeps 0.7.
        int intOffset = Mathf.FloorToInt((Y / spawnGridYSize));
        // Negative drift rounds toward zero, so -0.4 shifts nothing and -1.3 shifts one cell.
        if ((intOffset < 0)) {
            intOffset = (intOffset + 1);
        }
        // If the shift would push the gate off the grid, both the gate and _currentYOffset are
        // left unchanged.
        if ((((startPos + intOffset) >= 0 && (endPos + intOffset) <= _spawnGridSize))) {
            Y -= (intOffset * spawnGridYSize);
            startPos += intOffset;
            _currentYOffset = Y;
        }
        {
            int gateIndex = 0;
            for (; (gateIndex < gateSize); gateIndex++) {
                _spawnGrid[(startPos + gateIndex)] = GRID_GATE;
            }
        }
    }
    
    public virtual void newSpawn() {
        initSpawnGrid();
        // Requests beyond the empty cells stop at the probe limit in newSpawnInstance without
        // placing a gull.
        int instances = Mathf.Min(_currentPreset._instancesPerSpawn, _spawnGridSize);
        {
            int instanceIndex = 0;
            for (; (instanceIndex < instances); instanceIndex++) {
                newSpawnInstance();
            }
        }
        if (_spawnBonusNext) {
            spawnBonus();
        }
    }
    
    public virtual void newSpawnInstance() {
        int gridSize = _spawnGrid.Length;
        // Linear probe from a random cell, skipping gate and full cells, giving up after gridSize
        // + 1 steps.
        int pos = (int)Mathf.Floor((UnityEngine.Random.value * gridSize));
        int abortCounter = 0;
        while ((_spawnGrid[pos] != GRID_EMPTY)) {
            pos = ((pos + 1) % gridSize);
            abortCounter++;
            if ((abortCounter > (gridSize + 1))) {
                abortCounter = -1;
                break;
            }
        }
        if ((abortCounter > -1)) {
            _spawnGrid[pos] = GRID_FULL;
            // Here the cells span the whole height: cell 0 maps to 0 and cell 8 maps to 9, unlike
            // the cell-centre spacing in spawnBonus.
            float Y = (((pos * 1f)) / ((gridSize - 1)) * _screenHeight + _currentYOffset);
            // Bats are chosen when the random value does not exceed BackgroundHandler._nightScale,
            // so a larger value gives more bats.
            if (((UnityEngine.Random.value > BackgroundHandler._nightScale))) {
                activateGull(Y, false);
            } else {
                activateGull(Y, true);
            }
        }
    }
    
    /// <summary>
    /// Instantiates a new object each time instead of using the pool; Y is measured downward from
    /// the spawner.
    /// </summary>
    public virtual void doSpawn(float Y, Transform prefabToSpawn) {
        float offsetX = UnityEngine.Random.Range(( -_currentPreset._instanceMaxXOffset), _currentPreset._instanceMaxXOffset);
        Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X) + offsetX,(transform.position.y - Y),transform.position.z);
        UnityEngine.Object.Instantiate(prefabToSpawn, pos, Quaternion.identity);
    }
    
    public virtual void activateGull(float Y, bool bat) {
        float offsetX = UnityEngine.Random.Range(( -_currentPreset._instanceMaxXOffset), _currentPreset._instanceMaxXOffset);
        Vector3 pos = new Vector3((transform.position.x - Player.PLAYER_DELTA_X) + offsetX,(transform.position.y - Y),transform.position.z);
        Gull instance = _birdInstances[_birdIndex];
        // The pool index advances only when activate succeeds; otherwise the same instance is
        // tried on the next call and no gull appears now.
        if (instance.activate(pos, bat)) {
            _birdIndex = ((_birdIndex + 1) % _birdInstancesAmount);
        }
    }
    
    public virtual void Main() {
    }
}
