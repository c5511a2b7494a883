namespace Model
{
    /// <summary>
    /// Sent by CMD_ActivePoint once every 15 skill points.
    /// </summary>
    public struct Event_Skill
    {
    }
}
