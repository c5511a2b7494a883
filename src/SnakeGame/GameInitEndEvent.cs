namespace SnakeGame
{
    /// <summary>
    /// Sent when InitGameCommand has placed the snake and the food.
    /// </summary>
    public struct GameInitEndEvent
    {
    }
}
