/*
 * Holds prefab names as static strings so name-based lookups share one spelling.
 */
using UnityEngine;
public class PrefabObjects
{

    public static readonly string WEAPON_BIG_BANG = "ETF_M_Big Bang";

    public static readonly string ENEMY_DINASOUR_BROWN = string.Empty;
    public static readonly string ENEMY_DINASOUR_YELLOW = string.Empty;
}
