using QFramework;
namespace SnakeGame
{
    public interface ISnakeSystem : ISystem
    {
        void CreateSnake(int x, int y);
    }

    public class SnakeSystem : AbstractSystem, ISnakeSystem
    {
        protected override void OnInit()
        {
        }

        /// <summary>
        /// 蛇头放在格子上
        /// </summary>
        public void CreateSnake(int x, int y)
        {
            this.GetSystem<IGridNodeSystem>().Grid[x, y].type = Node.E_Type.Snake;
        }
    }
}
