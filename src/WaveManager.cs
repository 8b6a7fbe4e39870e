/*
 * Runs endless enemy waves. Each wave's size, enemy mix and per-type caps are built from the wave
 * number. An opening burst is spawned, then the field is topped up by one enemy per death until
 * the wave's total is used, and the next wave begins once everything spawned is gone. Enemies
 * report in through the static OnNewSpawn and OnEnemyDead, which keep curEnemyList current for
 * spawning, positioning and outside readers. After wave 1 a spawn attempt may also place a random
 * item.
 */
using UnityEngine;
using DG.Tweening;

using System.Collections;
using System.Collections.Generic;

//assign to master wave
public class WaveManager : MonoBehaviour {
	public static WaveManager instance;
	public EnemiesData enemies;
    public GameUI gameUI;

    private WaveData curWaveData;
	private int curWaveID;
    private int curWaveSpawnedCount;
    /// <summary>
    /// This caps only the opening burst: a 20-enemy wave spawns 10 at once, and the rest follow one
    /// per death.
    /// </summary>
    private const int MAX_ON_MAP = 10;

    private int enemyCount;
    private int enemyKilled;

    private float timeWaitSpawn;
    /// <summary>
    /// Counts how many of each type have spawned this wave; it is cleared when a wave starts and
    /// drives the forced-type and elite-cap rules.
    /// </summary>
    private Dictionary<MonsterType, int> countTypeSpawned = new Dictionary<MonsterType, int>();
    private List<MonsterType> curTypeCanSpawn = new List<MonsterType>();

    private Dictionary<MonsterType, GameObject> prefabs = new Dictionary<MonsterType, GameObject>();
    public List<Enemy> curEnemyList = new List<Enemy>();

    public int WaveNum { get { return curWaveID; } }
    /// <summary>
    /// Reports 0 until the first wave's data is built.
    /// </summary>
    public int NumEnemyInWaveMax { get { return curWaveData != null ? curWaveData.number : 0; } }

    private bool isFirstSpawn = true;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		if (enemies != null) {
			for (int i = 0; i < enemies.data.Length; i++) {
				// A repeated type keeps the last listed prefab.
				prefabs [enemies.data [i].type] = enemies.data [i].prefab;
			}
		}
	}

	public static void OnNewSpawn(Enemy objT) {
		if (instance != null) {
			instance.curEnemyList.Add (objT);
			instance.enemyCount = instance.curEnemyList.Count;
		}
	}

	public static void OnEnemyDead(int objInstanceID) {
		if (instance != null) {
			List<Enemy> listEnemies = instance.curEnemyList;
            int count = listEnemies.Count;
			for (int i = 0; i < count; i++) {
				// Enemies are matched by GameObject instance id, and only the first match is
				// removed; the kill counter still rises if nothing matches.
				if (listEnemies [i].gameObject.GetInstanceID () == objInstanceID) {
					listEnemies.RemoveAt (i);
					break;
				}
			}
            instance.enemyCount = listEnemies.Count;
            instance.enemyKilled++;

            // Each death fills one more slot or, once the wave is fully spawned and the list is
            // empty, starts the next wave.
            instance.SpawnNext();
		}
	}

    private void OnDrawGizmos() {
    }

	public void SpawnNewWave() {
        if (isFirstSpawn) {
            // The coroutine increments before use, so the first wave played is survivedWave after
            // a skip and wave 1 otherwise, and no banner is shown for it. The skip serves one game.
            curWaveID = DataGame.isSkipWave ? DataGame.survivedWave - 1 : 0;
            DataGame.isSkipWave = false;
            isFirstSpawn = false;
        }
        else if (gameUI) {
            string msg;
            int nextWave = curWaveID + 1;
            // For example, wave 10 warns of a boss and wave 15 of a massive attack, both with a 2
            // s delay; wave 7 shows "Wave 7" and spawns at once.
            if (nextWave % 5 == 0) {
                if (nextWave % 10 == 0) {
                    msg = "Warning: Boss incoming";
                }
                else {
                    msg = "Warning: Massive Attack";
                }
                timeWaitSpawn = 2f;
            }
            else {
                msg = "Wave " + nextWave;
                timeWaitSpawn = 0f;
            }

            gameUI.ShowMessage(msg, 2f);
        }
		// Without gameUI the delay keeps its previous value. A burst still running is stopped, so
		// that each wave starts once.
		StopAllCoroutines ();
		StartCoroutine (IESpawnNewWave (timeWaitSpawn));
	}

	IEnumerator IESpawnNewWave(float timeWait) {
        if (timeWaitSpawn > 0) {
            yield return new WaitForSeconds(timeWaitSpawn);
        }
            
		// The per-wave counters reset before the wave number advances, so the type rules see only
		// this wave's spawns.
		curWaveSpawnedCount = 0;
        countTypeSpawned.Clear();
        curTypeCanSpawn.Clear();
		curWaveID ++;
        GameUI.OnWaveUpdate(curWaveID);

        curWaveData = GetWaveData(curWaveID);

        // The opening burst spawns one enemy every half second; later spawns come from deaths
        // through OnEnemyDead.
        int spawnNow = Mathf.Min(curWaveData.number, MAX_ON_MAP);
		for (int i = 0; i < spawnNow; i++) {
            yield return EvroviaUtils.GetWaitForSeconds(0.5f);//wait for seconds that enemy can spawn

            SpawnNext();
		}
	}

    private MonsterType[] rand1 = {MonsterType.Grey};
    private MonsterType[] rand2 = {MonsterType.Grey, MonsterType.Spider};
    private MonsterType[] rand3 = {MonsterType.Grey, MonsterType.Spider, MonsterType.Divider};
    private MonsterType[] rand4 = {MonsterType.Grey, MonsterType.Spider, MonsterType.Divider, MonsterType.Red};

    private void SpawnNext() {
        // Once the wave's total has spawned, deaths only check for an empty field before starting
        // the next wave.
        if (curWaveSpawnedCount >= curWaveData.number) {
            if (curEnemyList.Count == 0) {
                SpawnNewWave();
            }
            return;
        }

        SpawnData sData = GameManager.GetSpawnData();

        if (curWaveID >  1 &&
            EvroviaUtils.value < sData.ItemSpawnRate) {//ratio that can spawn item
            ItemType iType = Item.types[EvroviaUtils.Range(0, Item.types.Length)];
            ItemData iData = GameManager.GetItemData(iType);
            Vector3 pos = GetLastSpawnPosition(curEnemyList);
            pos.z += sData.BetweenDistance * 0.5f;
            // The item keeps the x from GetLastSpawnPosition, gets a depth between 0.8 and 1.2
            // times StartDistance, and a fixed height of 2.
            pos.z = EvroviaUtils.Range(sData.StartDistance * 0.8f, sData.StartDistance * 1.2f);
            pos.y = 2;
            GameObject item = iData.prefab.Spawn(pos, iData.prefab.transform.rotation);
            Vector3 scale = iData.prefab.transform.localScale;
            // Items and enemies both grow from zero to the prefab's scale over one second.
            item.transform.localScale = Vector3.zero;
            item.transform.DOScale(scale, 1f);
        }
        
        MonsterType type = GetTypeToSpawn();
        // Returning here leaves curWaveSpawnedCount unchanged, so the Brute slot is tried again on
        // a later death until no Brute remains on the field.
        if (type == MonsterType.Brute && GetCountOnMap(type) > 0) return;//brute is king

        if (countTypeSpawned.ContainsKey(type)) {
            countTypeSpawned[type]++;
        }
        else {
            countTypeSpawned[type] = 1;
        }

        // Without a registered prefab nothing appears, yet the slot and the type count are still
        // used up.
        if (prefabs.ContainsKey(type)) {
            GameObject curPref = prefabs [type];
            Vector3 pos = GetSpawnPosition(type, curPref.transform.localScale.y, curEnemyList);
            GameObject obj = curPref.Spawn(pos, Quaternion.identity);
            Vector3 scale = curPref.transform.localScale;
            obj.transform.localScale = Vector3.zero;
            obj.transform.DOScale(scale, 1f);
        }
        curWaveSpawnedCount++;
    }

    //get number indicate monsters of type exist on map
    private int GetCountOnMap(MonsterType type) {
        List<Enemy> curOnMapList = curEnemyList;
        int count = curOnMapList.Count;
        int num = 0;
        for (int i = 0; i < count; i++) {
            if (curOnMapList [i].type == type) num++;
        }
        return num;
    }

    //get number indicate monsters of type just spawned
    private int GetCountSpawned(MonsterType type) {
        if (countTypeSpawned.ContainsKey(type)) return countTypeSpawned[type];

        return 0;
    }

    private MonsterType GetTypeToSpawn() {
        // For wave 10 (12 enemies, 1 Brute, pool Grey and Spider), slot 12 is the Brute, slots 10
        // and 11 give any pool type not yet spawned this wave, and earlier slots draw at random.
        if (curWaveSpawnedCount + 1 > curWaveData.number - curWaveData.bruteNumber) {
            return MonsterType.Brute;
        }
        // If every pool type has already appeared, these slots fall through to the random draw
        // below.
        if (curWaveSpawnedCount + 1 > curWaveData.number - curWaveData.bruteNumber - curWaveData.random.Length) {
            for (int i = 0; i < curWaveData.random.Length; i++) {
                if (!countTypeSpawned.ContainsKey(curWaveData.random[i])) {
                    return curWaveData.random[i];
                }
            }
        }

        curTypeCanSpawn.Clear();
        for (int i = 0; i < curWaveData.random.Length; i++) {
            if (!IsEliteSpawnEnough(curWaveData.random[i])) {
                curTypeCanSpawn.Add(curWaveData.random[i]);
            }
        }

        if (curTypeCanSpawn.Count > 0) {
            return curTypeCanSpawn[EvroviaUtils.Range(0, curTypeCanSpawn.Count)];
        }

        // Spider is returned when every type in the pool is capped.
        return MonsterType.Spider;
    }

    /// <summary>
    /// Only Divider and Red are capped, and each cap holds its own type. Together they must stay
    /// within number/3 (integer division): wave 12 has 7 enemies, so at most 2 elites.
    /// </summary>
    private bool IsEliteSpawnEnough(MonsterType type) {
        if (type != MonsterType.Divider && type != MonsterType.Red) return false;
            
        int count = 0;
        if (countTypeSpawned.ContainsKey(MonsterType.Divider)) {
            count += countTypeSpawned[MonsterType.Divider];
            // A maxDividers of -1, set after wave 35, fails the > 0 test, so Dividers then face
            // only the shared limit.
            if (type == MonsterType.Divider && curWaveData.maxDividers > 0 && countTypeSpawned[MonsterType.Divider] >= curWaveData.maxDividers) {
                return true;
            }
        }
        if (countTypeSpawned.ContainsKey(MonsterType.Red)) {
            count += countTypeSpawned[MonsterType.Red];
            if (type == MonsterType.Red && curWaveData.maxReds > 0 && countTypeSpawned[MonsterType.Red] >= curWaveData.maxReds) {
                return true;
            }
        }
        if (count + 1 > curWaveData.number/3) {
            return true;
        }

        return false;
    }

    private Vector3 GetSpawnPosition(MonsterType type, float objHeight, List<Enemy> curOnMapList) {
        SpawnData sData = GameManager.GetSpawnData();

        // The first enemy on an empty field starts at StartDistance; later ones queue
        // BetweenDistance beyond the z of the last listed enemy.
        if (curOnMapList == null || curOnMapList.Count == 0) {
            float z = sData.StartDistance;
            float half = sData.Width * 0.5f;
            // minY is half the prefab's y scale plus one, and normal enemies take a height up to 4
            // above it.
            float minY = objHeight * 0.5f + 1;
            float y = EvroviaUtils.Range(minY, minY + 4);
            // Brute, Divider and Red spawn at least 1.5 times StartDistance away and within 1 of
            // minY.
            if (type == MonsterType.Brute || type == MonsterType.Divider || type == MonsterType.Red) {
                z = Mathf.Max(z, sData.StartDistance*1.5f);
                y = EvroviaUtils.Range(minY, minY + 1);
            }
            // x is spread across Width, centred on this manager's x.
            float x = EvroviaUtils.Range(transform.position.x - half, transform.position.x + half);
            return new Vector3(x, y, z);
        }

        Enemy lastEnemy = curOnMapList[curOnMapList.Count - 1];
        float nextZ = lastEnemy.transform.position.z + sData.BetweenDistance;
        float nextHalf = sData.Width * 0.5f;
        float nextMinY = objHeight * 0.5f + 1;
        float nextY = EvroviaUtils.Range(nextMinY, nextMinY + 4);
        if (type == MonsterType.Brute || type == MonsterType.Divider || type == MonsterType.Red) {
            nextZ = Mathf.Max(nextZ, sData.StartDistance*1.5f);
            nextY = EvroviaUtils.Range(nextMinY, nextMinY + 1);
        }
        float nextX = EvroviaUtils.Range(transform.position.x - nextHalf, transform.position.x + nextHalf);
        return new Vector3(nextX, nextY, nextZ);
    }

    private Vector3 GetLastSpawnPosition(List<Enemy> curOnMapList) {
        SpawnData sData = GameManager.GetSpawnData();

        // Uses the same layout as GetSpawnPosition but without the type rules, with a height from
        // 0 to 5.
        if (curOnMapList == null || curOnMapList.Count == 0) {
            float z = sData.StartDistance;
            float half = sData.Width * 0.5f;
            float y = EvroviaUtils.Range(0, 5);
            float x = EvroviaUtils.Range(transform.position.x - half, transform.position.x + half);
            return new Vector3(x, y, z);
        }

        Enemy lastEnemy = curOnMapList[curOnMapList.Count - 1];
        float nextZ = lastEnemy.transform.position.z + sData.BetweenDistance;
        float nextHalf = sData.Width * 0.5f;
        float nextY = EvroviaUtils.Range(0, 5);
        float nextX = EvroviaUtils.Range(transform.position.x - nextHalf, transform.position.x + nextHalf);
        return new Vector3(nextX, nextY, nextZ);
    }

    private WaveData GetWaveData(int waveID) {
        WaveData wData = new WaveData();
        wData.ID = waveID;
        wData.maxReds = 0;
        wData.maxDividers = 0;
        // Divider caps are 1 up to wave 15, 2 up to 25 and 3 up to 35, then -1, which means no
        // per-type cap; Red caps rise from 1 to 3 by wave 41.
        if (waveID <= 15) wData.maxDividers = 1;
        else if (waveID <= 25) wData.maxDividers = 2;
        else if (waveID <= 35) wData.maxDividers = 3;
        else wData.maxDividers = -1;
        if (waveID <= 30) wData.maxReds = 1;
        else if (waveID <= 40) wData.maxReds = 2;
        else wData.maxReds = 3;

        // Grey alone serves waves 1-2 and Spider joins at 3; Divider is added at wave 5 and again
        // from 11, and Red at 15 and from 21.
        if (waveID < 3) wData.random = rand1;
        else if (waveID < 5) wData.random = rand2;
        else if (waveID == 5) wData.random = rand3;
        else if (waveID <= 10) wData.random = rand2;
        else if (waveID < 15) wData.random = rand3;
        else if (waveID == 15) wData.random = rand4;//15
        else if (waveID <= 20) wData.random = rand3;//16-20
        else wData.random = rand4;//21

        // Brutes number 1 at waves 10 and 20, 2 at 30 and 40, 3 at each later multiple of 10, and
        // 1 at 55, 65 and so on.
        if (waveID == 10 || waveID == 20) wData.bruteNumber = 1;
        else if (waveID == 30 || waveID == 40) wData.bruteNumber = 2;
        else if (waveID % 10 == 0) wData.bruteNumber = 3;
        else if (waveID >= 55 && waveID % 5 == 0)  wData.bruteNumber = 1;
        else wData.bruteNumber = 0;

        // Size grows by one every five waves, capped at 15; for example wave 12 has 5 + 2 = 7.
        wData.number = 5 + waveID / 5;
        wData.number = Mathf.Min(wData.number, 15);


        // Every fifth wave is doubled less two and capped at 20: wave 5 goes from 6 to 10, and
        // wave 50 from 15 to 28, then down to 20.
        if (waveID % 5 == 0) {
            wData.number = (wData.number - 1) * 2;
            wData.number = Mathf.Min(wData.number, 20);
        }

        return wData;
    }
}

/// <summary>
/// Per-wave plan built by GetWaveData: number is the total to spawn, the last bruteNumber of them
/// are Brutes, random is the pool for the rest, and a cap of 0 or less sets no per-type limit.
/// </summary>
public class WaveData 
{
	public int ID;
	public int bruteNumber; 
	public MonsterType[] random;
    public int number;
    public int maxReds;
    public int maxDividers;
}

public class CoreSpawnData 
{
    public MonsterType type;
    public int number;
}
