using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class responseUserListData
    {
        [Serializable]
        public class userData
        {
            public string mem_nickname;
            /// <summary>
            /// This is a string, because ObjectPlayer.SetPlayer takes the money as text and parses
            /// it.
            /// </summary>
            public string mem_money;
        }

        public userData[] userList;
    }
}
