/*
 * Enum naming six monster kinds; Divider is the zero default.
 */
using UnityEngine;

public enum MonsterType
{
	Divider,
	Red,
	Blue,
	Grey,
	Brute,
	Spider,
}
