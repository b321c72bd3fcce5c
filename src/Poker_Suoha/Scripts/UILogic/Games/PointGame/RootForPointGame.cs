// The domino point game: the table.
public class RootForPointGame : TableRoot<RootForPointGame>
{
}
