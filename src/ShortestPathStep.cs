/*
 * Mutable search node for the road planner, holding a tile's coordinates, its A* scores, the cost
 * of entering it, a link to the step it was reached from and the direction of that move. Every
 * member is a plain property over a private field, with no validation.
 */
using UnityEngine;

public class ShortestPathStep
{
    private int x;


    public int X
    {
        get
        {
            return x;
        }
        set
        {
            x = value;
        }
    }



    private int y;


    public int Y
    {
        get
        {
            return y;
        }
        set
        {
            y = value;
        }
    }



    /// <summary>
    /// Accumulated cost from the start along the Parent chain; the planner, not this class, keeps
    /// FScore equal to GScore + HScore.
    /// </summary>
    private float gScore;

    public float GScore
    {
        get
        {
            return gScore;
        }

        set
        {
            gScore = value;
        }
    }


    private float hScore;

    public float HScore
    {
        get
        {
            return hScore;
        }

        set
        {
            hScore = value;
        }
    }



    private float fScore;

    public float FScore
    {
        get
        {
            return fScore;
        }

        set
        {
            fScore = value;
        }
    }


    /// <summary>
    /// This is null on the start step, which is what ends the walk back along Parent links.
    /// </summary>
    private ShortestPathStep parent;

    public ShortestPathStep
Parent
    {
        get
        {
            return parent;
        }
        set
        {
            parent = value;
        }
    }


    private float moveCost;

    public float MoveCost
    {
        get
        {
            return moveCost;
        }
        set
        {
            moveCost = value;
        }
    }



    
    private bool isDiagonal;

    public bool IsDiagonal
    {
        get
        {
            return isDiagonal;
        }
        set
        {
            isDiagonal = value;
        }
    }


    private ConstructionTile.RoadDirection direction;

    public ConstructionTile.RoadDirection Direction
    {
        get
        {
            return direction;
        }
        set
        {
            direction = value;
        }
    }
    
    

    /// <summary>
    /// Sets only the coordinates; scores and costs start at 0, Parent at null and IsDiagonal at
    /// false until the planner fills them in.
    /// </summary>
    public ShortestPathStep (int x, int y)
    {
        X = x;
        Y = y;


    }

}
