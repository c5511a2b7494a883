/*
 * Resets the game model's kill count, skill points and skill count to zero when executed.
 */
using QFramework;

namespace Model
{
	public class CMD_Start : AbstractCommand
	{
		protected override void OnExecute()
		{
			GameModel gameModel = this.GetModel<GameModel>();
			gameModel.killCount = 0;
			gameModel.skillPoint = 0;
			gameModel.skillCount = 0;
		}
	}
}
