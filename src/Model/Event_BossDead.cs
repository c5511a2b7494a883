namespace Model
{
    /// <summary>
    /// Sent by CMD_BossDead.
    /// </summary>
    public struct Event_BossDead
    {
    }
}
