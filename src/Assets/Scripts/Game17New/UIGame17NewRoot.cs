/*
 * Listens for game messages while the table exists. A free-game choice message opens the dragon
 * choice page with the allowed free-game count. A later dragon choice message plays the server's
 * dragon on that page, and when the effect ends it closes the page and writes the free-game count
 * on the table. ChooseDragon sends the player's pick as JSON under this game's id.
 */
using FiveDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    // The Five Dragons table: opens the dragon choice when the server offers it, sends the player's pick, plays the
    // server's dragon on the page and takes the free games back on the table.
    public sealed class UIGame17NewRoot : MonoBehaviour
    {
        internal const string GameId = "17";
        internal const string ChoicePageKey = "UIGame17NewChoiceDragonPage";

        [SerializeField] Text mFreeGameText;

        internal static UIGame17NewRoot Instance { get; private set; }

        private void Awake()
        {
            // Instance points to the most recently woken table. OnDestroy clears it only if it
            // still points here, so destroying an older table leaves a newer one in place.
            Instance = this;
            GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                // Removing the listener stops a destroyed table from handling further game
                // messages.
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
            }
        }

        private void OnGameMessage(int eventId, object data)
        {
            GameMessage msg = data as GameMessage;
            if (msg == null)
            {
                return;
            }
            if (msg.subcmd == (int)EnMessageSubId.SUBS_FREEGAME_CHOICE)
            {
                UIManager.ShowUI(ChoicePageKey, false).GetComponent<UIGame17NewChoiceDragonPage>().SetFreeGameAllowTime(msg.choice.freeTimes);
            }
            else if (msg.subcmd == (int)EnMessageSubId.SUBS_CHOICE_DRAGON && UIManager.GetPage(ChoicePageKey) != null)
            {
                // The count is read now and captured by the callback, which runs only when the
                // dragon effect finishes.
                int freeTimes = msg.choice.freeTimes;
                UIManager.GetPage(ChoicePageKey).GetComponent<UIGame17NewChoiceDragonPage>().SetDragonEffectOn(msg.choice.dragon, delegate
                {
                    UIManager.HideUI(ChoicePageKey);
                    mFreeGameText.text = "FREE GAMES " + freeTimes;
                });
            }
        }

        internal void ChooseDragon(string dragonKey)
        {
            CS_SUBS_CHOICE_DRAGON msg = new CS_SUBS_CHOICE_DRAGON();
            msg.dragon = dragonKey;
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GameId, (int)EnMessageSubId.SUBS_CHOICE_DRAGON, JsonUtility.ToJson(msg));
        }
    }
}
