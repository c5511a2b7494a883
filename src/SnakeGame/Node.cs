/*
 * A grid cell holding one E_Type tag; ToString prints it in brackets, e.g. "[Wall]".
 */
using UnityEngine;
namespace SnakeGame
{
    public class Node
    {
        public enum E_Type
        {
            Block,
            Wall,
            Food,
            Snake,
        }

        /// <summary>
        /// 每个格子的类型
        /// </summary>
        public E_Type type;

        public override string ToString()
        {
            return "[" + type.ToString() + "]";
        }
    }
}
