/*
 * Game balance asset, created from the editor menu, that groups per-monster stats, player stats,
 * spawn spacing and item definitions. The nested classes are Serializable so their fields can be
 * edited inside that asset.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "EnemiesData", menuName = "GameConfig/Enemy")]
public class EnemiesData : ScriptableObject
{
	public EnemyData[] data;
	public PlayerData playerData;
	public SpawnData spawnData;
	public ItemData[] items;
	public ItemType[] listItemRandom;
}

[Serializable]
public class EnemyData
{
	public MonsterType type;
	public int HP;
	public float attackRange;
	public int damage;
	public float speed;
	/// <summary>
	/// The header marks the fields below as applying only to the explosive red monster.
	/// </summary>
	[Header("Red Only - Explosion")]
	public float Range;
	public float DamageInMons;
	public float DamageInPlayer;

	public GameObject prefab;
}

[Serializable]
public class PlayerData
{
	public int HP = 100;
	/// <summary>
	/// A separate HP value is kept for the skip-wave case.
	/// </summary>
	public int HPSkipWave = 200;
	public float BulletDamage;
}

[Serializable]
public class SpawnData
{
	public float Width = 80;
	public float StartDistance = 40;
	public float BetweenDistance = 10;
	public float ItemSpawnRate = 0.2f;
}

[Serializable]
public class ItemData
{
	public ItemType type;
	public GameObject prefab;
	public int hpHeal;
	public float damage;
}
