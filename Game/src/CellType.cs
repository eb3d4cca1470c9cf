/*
 * Names four kinds of cell, declared as a serializable enum.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public enum CellType
{
	Ability,
	Character,
	UseAbility,
	InAppShopItem,
}
