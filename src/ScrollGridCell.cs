/*
 * Holds a grid cell's coordinates and index, which are set together by UpdatePos, plus a separate
 * objIndex set by SetObjIndex. All four are exposed through read-only properties.
 */
using UnityEngine;

public class ScrollGridCell : MonoBehaviour
{
    //正确坐标
    private int _x;
    private int _y;
    private int _index;
    private int _objIndex;
	public int x
    {
        get
        {
            return _x;
        }
    }
    public int y
    {
        get
        {
            return _y;
        }
    }

    public int index
    {
        get
        {
            return _index;
        }
    }

    public int objIndex
    {
        get
        {
            return _objIndex;
        }
    }

    /// <summary>
    /// Coordinates and index are always replaced together; objIndex is left untouched.
    /// </summary>
    public void UpdatePos(int x, int y, int index)
    {
        _x = x;
        _y = y;
        _index = index;
    }
    public void SetObjIndex(int objIndex)
    {
        _objIndex = objIndex;
    }
}
