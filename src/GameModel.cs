/*
 * Holds kill and skill counters; on init it deletes every PlayerPrefs entry, wiping any earlier
 * save.
 */
using QFramework;
using UnityEngine;
public class GameModel : AbstractModel
{
    public int killCount = 0;
    public int skillCount = 0;
    public int skillPoint;

    protected override void OnInit()
    {
        this.GetUtility<DataBase>().DeleteAll();//清档
    }
}
