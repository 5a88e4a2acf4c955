using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One road tile. exits lists the ways out in tile-local terms, entered heading +y: (0,1) straight,
/// (-1,0) left, (1,0) right. outMapVec is the world direction (x, z) in which the road leaves it.
/// </summary>
public class Map : MonoBehaviour
{
    public bool easy;
    public bool medium;
    public bool hard;
    public List<Vector2> exits = new List<Vector2> { new Vector2(0, 1) };
    // A start tile is never turned, so it leaves straight ahead.
    public Vector2 outMapVec = new Vector2(0, 1);

    /// <summary>
    /// Turns the tile in steps of 90 degrees so it is entered heading inVec, then picks one of
    /// its exits at random and turns it the same way.
    /// </summary>
    public void ChooseRotateRandom(Vector2 inVec)
    {
        int turns = QuarterTurns(inVec);
        transform.eulerAngles = new Vector3(0, 90 * turns, 0);
        Vector2 exit = exits[Random.Range(0, exits.Count)];
        for (int i = 0; i < turns; i++)
        {
            // A quarter turn about y, clockwise seen from above: forward (0,1) becomes right (1,0).
            exit = new Vector2(exit.y, -exit.x);
        }
        outMapVec = exit;
    }

    /// <summary>
    /// Quarter turns that bring the local forward (0,1) onto dir.
    /// </summary>
    int QuarterTurns(Vector2 dir)
    {
        if (dir.x > 0.5f) return 1;
        if (dir.y < -0.5f) return 2;
        if (dir.x < -0.5f) return 3;
        return 0;
    }
}
