// The ids of the events that the home page's player panel listens to.
public static class Constant
{
    public enum EventDefine
    {
        OnHeadIconUpdate = 40,
        OnPlayerChipsUpdatePost = 18,
    }
}
