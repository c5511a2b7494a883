/*
 * On initialization, registers the game model, the PlayerPrefs utility and the snake grid and
 * snake systems in the QFramework architecture.
 */
using QFramework;
using UnityEngine;
public class GameArchitecture : Architecture<GameArchitecture>
{
    protected override void Init()
    {
        this.RegisterModel(new GameModel());
        this.RegisterUtility(new DataBase());
        // Systems are registered under their interface types, so lookups must use those
        // interfaces.
        this.RegisterSystem<SnakeGame.IGridNodeSystem>(new SnakeGame.GridNodeSystem());
        this.RegisterSystem<SnakeGame.ISnakeSystem>(new SnakeGame.SnakeSystem());
    }
}
