using UnityEngine;
namespace SnakeGame
{
    /// <summary>
    /// 在 pos 生成食物
    /// </summary>
    public struct CreateFoodEvent
    {
        public Vector2Int pos;
    }
}
