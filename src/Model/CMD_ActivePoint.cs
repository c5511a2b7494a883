/*
 * Adds one skill point to the game model on each execution; on reaching 15 the points reset to
 * zero and Event_Skill is sent.
 */
using QFramework;

namespace Model
{
	public class CMD_ActivePoint : AbstractCommand
	{
		protected override void OnExecute()
		{
			GameModel gameModel = this.GetModel<GameModel>();
			gameModel.skillPoint++;
			if (gameModel.skillPoint >= 15)
			{
				gameModel.skillPoint = 0;
				this.SendEvent<Event_Skill>();
			}
		}
	}
}
