using System;
using UnityEngine;

// Game17, Five Dragons: the game messages (sub-commands of CMD_GAME_MESSAGE for game "17").
namespace FiveDragonProto
{
    public enum EnMessageSubId
    {
        SUBS_FREEGAME_CHOICE = 4,
        SUBS_CHOICE_DRAGON = 5,
    }

    [Serializable]
    public class CS_SUBS_CHOICE_DRAGON
    {
        public string dragon;
    }

    // The free games won (the choice offered), or the dragon the server took with its free games.
    [Serializable]
    public class SC_SUBS_CHOICE_DRAGON
    {
        public string dragon;
        public int freeTimes;
    }

    public class GameMessage
    {
        public int subcmd;
        public SC_SUBS_CHOICE_DRAGON choice;

        public GameMessage(int subcmd, string privatedata)
        {
            this.subcmd = subcmd;
            choice = JsonUtility.FromJson<SC_SUBS_CHOICE_DRAGON>(privatedata);
        }
    }
}
