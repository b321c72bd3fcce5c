namespace Game12
{
    // Game12: the table.
    public class UIGame12Root : TableRoot<UIGame12Root>
    {
    }
}
