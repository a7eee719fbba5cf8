/*
 * Maps a unit number from 1 to 10 and a level index to a sprite taken from one of ten
 * inspector-filled arrays.
 */
using UnityEngine;

public class UnitType : MonoBehaviour
{
    Sprite unitType;
    public Sprite[] unit1Types = new Sprite[10];
    public Sprite[] unit2Types = new Sprite[10];
    public Sprite[] unit3Types = new Sprite[10];
    public Sprite[] unit4Types = new Sprite[10];
    public Sprite[] unit5Types = new Sprite[10];
    public Sprite[] unit6Types = new Sprite[10];
    public Sprite[] unit7Types = new Sprite[10];
    public Sprite[] unit8Types = new Sprite[10];
    public Sprite[] unit9Types = new Sprite[10];
    public Sprite[] unit10Types = new Sprite[10];

    /// <summary>
    /// Returns unitNTypes[level] for unit N. For a unit outside 1 to 10 no case matches, so the
    /// sprite from the previous call, kept in the unitType field, comes back again, or null on the
    /// first call. A level outside the array's bounds throws IndexOutOfRangeException.
    /// </summary>
    public Sprite GetUnitType(int unit, int level)
    {
        switch (unit)
        {
            case 1:
                unitType = unit1Types[level];
                break;
            case 2:
                unitType = unit2Types[level];
                break;
            case 3:
                unitType = unit3Types[level];
                break;
            case 4:
                unitType = unit4Types[level];
                break;
            case 5:
                unitType = unit5Types[level];
                break;
            case 6:
                unitType = unit6Types[level];
                break;
            case 7:
                unitType = unit7Types[level];
                break;
            case 8:
                unitType = unit8Types[level];
                break;
            case 9:
                unitType = unit9Types[level];
                break;
            case 10:
                unitType = unit10Types[level];
                break;
        }
        return unitType;
    }
}
