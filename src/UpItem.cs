/*
 * Serializable plain data with an id, a level, a cost and a speed.
 */
using System;
[Serializable]
public class UpItem
{
    public int id;
    public int level;
    public double cost;
    public double speed;
}
