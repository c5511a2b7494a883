/*
 * Stores a game object and a name at construction, and when executed passes both unchanged into a
 * new Event_Shoot that it sends.
 */
using QFramework;
using UnityEngine;

namespace Model
{
	public class CMD_Shoot : AbstractCommand
	{
		GameObject obj;

		public string fishDragonName;

        public CMD_Shoot(GameObject obj, string fishDragonName)
		{
			this.obj = obj;
			this.fishDragonName = fishDragonName;
		}

		protected override void OnExecute()
		{
			this.SendEvent(new Event_Shoot(obj, fishDragonName));
		}
	}
}
