// A seat's player: one playing at the table, or one watching (who may sit down).
public enum battleplayermode
{
    /// <summary>
    /// First member, so a default mode is Game: a player at the table.
    /// </summary>
    enPlayerMode_Game,
    enPlayerMode_Watch,
}
