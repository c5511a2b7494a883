/*
 * Sets up a game of the given width and height. It centres the camera, builds the grid, then
 * places the snake and the food at positions the grid finds, and finally signals that setup has
 * ended.
 */
using UnityEngine;
using QFramework;
namespace SnakeGame
{
    public class InitGameCommand:AbstractCommand
    {
        private readonly int mapW;
        private readonly int mapH;

        public InitGameCommand(int w, int h)
        {
            mapW = w;
            mapH = h;
        }

        protected override void OnExecute()
        {
            CenterCamera(mapW, mapH);
            IGridNodeSystem grid = this.GetSystem<IGridNodeSystem>();
            grid.CreateGrid(mapW, mapH);
            Vector2Int blockpos = grid.FindBlockPos(mapW, mapH);
            this.GetSystem<ISnakeSystem>().CreateSnake(blockpos.x, blockpos.y);
            this.SendEvent<CreateFoodEvent>(new CreateFoodEvent()
            {
                pos = grid.FindBlockPos(mapW, mapH)
            });
            this.SendEvent<GameInitEndEvent>();
        }

        private void CenterCamera(int w, int h)
        {
            // This is the centre of cells 0 to w-1 and 0 to h-1; e.g. 20 by 10 gives (9.5, 4.5,
            // -10) and an orthographic size of 10.
            Camera.main.transform.localPosition = new Vector3((w - 1) * 0.5f, (h - 1) * 0.5f, -10);
            Camera.main.orthographicSize = w > h ? w * 0.5f : h * 0.5f;
        }
    }
}
