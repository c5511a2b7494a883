/*
 * A command whose only effect is sending Event_BossDead.
 */
using QFramework;

namespace Model
{
	public class CMD_BossDead : AbstractCommand
	{
		protected override void OnExecute()
		{
			this.SendEvent<Event_BossDead>();
		}
	}
}
