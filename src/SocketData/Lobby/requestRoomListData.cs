/*
 * Asks for a room list by n_room_type, the same key the login request sends.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestRoomListData
    {
        public int n_room_type;

        public requestRoomListData()
        {
        }

        public requestRoomListData(int _n_room_type)
        {
            n_room_type = _n_room_type;
        }
    }
}
