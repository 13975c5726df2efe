/*
 * Lists the two languages a player can pick: Danish and English.
 */
using UnityEngine;

public enum Language { Danish, English}
