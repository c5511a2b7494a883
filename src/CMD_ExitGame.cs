/*
 * Command that quits the application through InitGame.CloseAPP when executed.
 */
using QFramework;
public class CMD_ExitGame : AbstractCommand
{
    protected override void OnExecute()
    {
        InitGame.CloseAPP();
    }
}
