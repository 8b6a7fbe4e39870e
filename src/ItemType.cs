/*
 * Item kinds, with Random listed first so it is the zero value.
 */
using UnityEngine;

public enum ItemType
{
	Random,	
	BigHp,
	Hp,
	Bomb,
	Rage,
}
