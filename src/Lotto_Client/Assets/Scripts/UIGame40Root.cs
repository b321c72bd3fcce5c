// Game40, the lottery: the table.
public class UIGame40Root : TableRoot<UIGame40Root>
{
}
