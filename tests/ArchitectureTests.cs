/*
 * Checks the snake game's commands, models and save utility through the architecture given by
 * GameArchitecture.Interface. Each test sends commands or calls the DataBase utility, listens for
 * the events the commands raise, and asserts on what is left behind: model counters, saved keys,
 * the camera and the grid. Handlers are unregistered once the commands under test have run, so
 * they count only what the test sent.
 */
using Model;
using QFramework;
using SnakeGame;
using UnityEngine;
using Xunit;

public class ArchitectureTests : SceneTest
{
    static IArchitecture A => GameArchitecture.Interface;

    [Fact]
    public void GameModelInitClearsSavedData()
    {
        var db = A.GetUtility<DataBase>();
        db.SaveInt("gold", 5);
        // The model is built by hand and given the architecture before Init, so the assert sees
        // what Init alone does to the key saved just above.
        IModel m = new GameModel();
        m.SetArchitecture(A);
        m.Init();
        Assert.False(db.HasKey("gold"));
        Assert.Equal(0, db.LoadInt("gold"));
    }

    [Fact]
    public void DataBaseSavesAndLoadsWithDefaults()
    {
        var db = A.GetUtility<DataBase>();
        db.SaveInt("i", 7);
        db.SaveLong("l", 5000000000L);
        db.SaveString("s", "abc");
        Assert.Equal(7, db.LoadInt("i", 1));
        Assert.Equal(5000000000L, db.LoadLong("l", 1));
        Assert.Equal("abc", db.LoadString("s", "x"));
        Assert.True(db.HasKey("l"));
        Assert.False(db.HasKey("none"));
        Assert.Equal(3, db.LoadInt("none", 3));
        Assert.Equal(4L, db.LoadLong("none", 4));
        Assert.Null(db.LoadString("none"));
        // A key saved by SaveString and read back by LoadLong is expected to throw rather than
        // fall back to a default.
        Assert.Throws<System.FormatException>(() => db.LoadLong("s"));
    }

    [Fact]
    public void StartZeroesCountsAndEveryFifteenthPointSendsSkill()
    {
        var model = A.GetModel<GameModel>();
        model.killCount = model.skillCount = model.skillPoint = 9;
        A.SendCommand(new CMD_Start());
        Assert.Equal((0, 0, 0), (model.killCount, model.skillCount, model.skillPoint));

        int skills = 0;
        var u = A.RegisterEvent<Event_Skill>(e => skills++);
        // Every fifteenth point raises Event_Skill, so i / 15 traces the count: 0 for sends 1..14,
        // 1 for 15..29, 2 for 30 and 31. After 31 sends skillPoint is expected to be 1.
        for (int i = 1; i <= 31; i++)
        {
            A.SendCommand(new CMD_ActivePoint());
            Assert.Equal(i / 15, skills);
        }
        u.UnRegister();
        Assert.Equal(1, model.skillPoint);
    }

    [Fact]
    public void BossDeadAndShootSendTheirEvents()
    {
        int dead = 0;
        Event_Shoot shot = default;
        var u1 = A.RegisterEvent<Event_BossDead>(e => dead++);
        var u2 = A.RegisterEvent<Event_Shoot>(e => shot = e);
        var fish = new GameObject("fish");
        A.SendCommand(new CMD_BossDead());
        A.SendCommand(new CMD_Shoot(fish, "fish3"));
        u1.UnRegister();
        u2.UnRegister();
        Assert.Equal(1, dead);
        // The event carries the very GameObject passed to CMD_Shoot, not a copy.
        Assert.Same(fish, shot.obj);
        Assert.Equal("fish3", shot.fishDragonName);
    }

    [Fact]
    public void ExitGameQuits()
    {
        Assert.Contains("退出游戏", Logged(() => A.SendCommand(new CMD_ExitGame())));
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void InitGameCommandCentresCameraAndPlacesSnakeAndFood()
    {
        string atEnd = null;
        // Cells runs inside the handler, so atEnd records the grid at the moment GameInitEndEvent
        // is raised.
        var u = A.RegisterEvent<GameInitEndEvent>(e => atEnd = Cells());
        A.SendCommand(new InitGameCommand(20, 10));
        u.UnRegister();
        // For 20 by 10 cells the camera centres on (19/2, 9/2) = (9.5, 4.5) at z = -10, with size
        // 10, half the width.
        Assert.Equal(new Vector3(9.5f, 4.5f, -10), Camera.main.transform.localPosition);
        Assert.Equal(10, Camera.main.orthographicSize);
        var grid = A.GetSystem<IGridNodeSystem>().Grid;
        Assert.Equal((20, 10), (grid.GetLength(0), grid.GetLength(1)));
        Assert.Equal("Snake Food ", atEnd);

        // A map taller than wide sizes the camera by its height; food never lands on the snake.
        for (int i = 0; i < 10; i++)
        {
            // A 1 by 2 map has just two cells, so once the snake takes one the food has a single
            // place; ten runs repeat the placement.
            A.SendCommand(new InitGameCommand(1, 2));
            Assert.Equal("Snake Food ", Cells());
        }
        // One column and two rows centre at (0, 0.5); size 1 is half the height of 2.
        Assert.Equal(new Vector3(0, 0.5f, -10), Camera.main.transform.localPosition);
        Assert.Equal(1, Camera.main.orthographicSize);
    }

    /// <summary>The grid's non-Block cells, snakes first.</summary>
    static string Cells()
    {
        string s = "", f = "";
        foreach (var n in A.GetSystem<IGridNodeSystem>().Grid)
        {
            if (n.type == Node.E_Type.Snake) s += "Snake ";
            if (n.type == Node.E_Type.Food) f += "Food ";
        }
        return s + f;
    }
}
