/*
 * Carries a hit's damage amount with its direction and surface normal.
 */
using UnityEngine;

public struct DamagePack
{
	public float Damage;
	public Vector3 direction;
	public Vector3 normal;
}
