/*
 * Sorts TileScript objects for List.Sort and similar callers by handing each pair, with the chosen
 * ComparisonMethod, to TileScript.CompareTo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TileComparer : IComparer<TileScript>
{
    public TileComparer()
    {
        
    }

    public int Compare(TileScript x, TileScript y)
    {
        return x.CompareTo(y, this.ComparisonMethod);
    }

    public enum ComparisonType
    {
        x = 1,
        y = 2,
    }

    public ComparisonType ComparisonMethod { get; set; }
}
