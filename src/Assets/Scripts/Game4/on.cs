// A Texas hold'em seat's mode: the table of a seated player (empty seats invite), or of a watcher (empty seats offer to sit).
public enum on
{
    enPlayerMode_Game,
    enPlayerMode_Watch,
}
