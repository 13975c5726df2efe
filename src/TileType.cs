/*
 * Bit flags for tile kinds; each is a distinct power of two, so values can combine.
 */
using UnityEngine;

[System.FlagsAttribute]
public enum TileType{Neutral = 1, Machine = 2, Plant = 4, Ball = 8, NotSetYet = 16, Special = 32}
