/*
 * A value struct pairing a GameObject with a fishDragonName string, both set by its one
 * constructor.
 */
using UnityEngine;

namespace Model
{
    public struct Event_Shoot
    {
        public GameObject obj;
        public string fishDragonName;
        public Event_Shoot(GameObject obj, string fishDragonName)
        {
            this.obj = obj;
            this.fishDragonName = fishDragonName;
        }
    }
}
