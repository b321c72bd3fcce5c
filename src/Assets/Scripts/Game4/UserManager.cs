using UnityEngine;

// The players as the table shows them: the profile of a clicked head.
public static class UserManager
{
    public const string PROFILE_PAGE = "UIGame4ProfilePage";
    private static string mCurrentClickUserId = string.Empty;

    public static string GetMyData()
    {
        return LoginManager.GetInstance().GetAccountBaseInfo().id;
    }

    public static string GetCurrentClickUserId()
    {
        return mCurrentClickUserId;
    }

    public static GameObject GetCurrentClickObj()
    {
        return UIManager.GetPage(PROFILE_PAGE);
    }

    public static GameObject GetCurrentClickObj(string userId, bool closeOthers)
    {
        mCurrentClickUserId = userId;
        return UIManager.ShowUI(PROFILE_PAGE, closeOthers);
    }
}
