// Game14, Big2: the table.
public class UIGame14Root : TableRoot<UIGame14Root>
{
}
