using System;

namespace SocketData.Lobby
{
    /// <summary>
    /// The keys are the names ntJoinRoomData uses for the same room values.
    /// </summary>
    [Serializable]
    public class requestJoinRoomData
    {
        public int    n_room_type;
        public int    n_stakes;
        public string str_uuid;

        public requestJoinRoomData()
        {
        }

        public requestJoinRoomData(int _n_room_type, int _n_stakes, string _str_uuid)
        {
            n_room_type = _n_room_type;
            n_stakes = _n_stakes;
            str_uuid = _str_uuid;
        }
    }
}
