/*
 * Integer grid coordinate compared by x and y, used as the cell position for field objects.
 */
using System;

[Serializable]
public struct Point
{
    public int x;
    public int y;

    public Point(int px, int py)
    {
        x = px;
        y = py;
    }

    public static bool operator ==(Point obj1, Point obj2)
    {
        return obj1.x == obj2.x && obj1.y == obj2.y;
    }

    public static bool operator !=(Point obj1, Point obj2)
    {
        return !(obj1.x == obj2.x && obj1.y == obj2.y);
    }

    public override bool Equals(object obj)
    {
        // Arguments that are not a Point fall back to the base comparison.
        if (!(obj is Point)) return base.Equals(obj);
        Point other = (Point)obj;
        if (other.x == x && other.y == y) return true;
        return false;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        // Formats the point as "(x,y)", for example "(3,1)".
        return "(" + x + "," + y + ")";
    }
}
