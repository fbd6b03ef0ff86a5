/*
 * Sends settings for a new room and receives them back with a uuid string added.
 */
using System;

namespace SocketData.Lobby
{
    /// <summary>
    /// The request uses the keys that responseCreateRoomData answers with.
    /// </summary>
    [Serializable]
    public class requestCreateRoomData
    {
        public int    room_type;
        public string name;
        public int    stakes;
        /// <summary>
        /// An int, while ntJoinRoomData.userData.n_money is a long, so amounts above 2,147,483,647
        /// cannot be sent here.
        /// </summary>
        public int    admission_game_money;

        public requestCreateRoomData()
        {
        }

        public requestCreateRoomData(int _room_type, string _name, int _stakes, int _admission_game_money)
        {
            room_type = _room_type;
            name = _name;
            stakes = _stakes;
            admission_game_money = _admission_game_money;
        }
    }

    [Serializable]
    public class responseCreateRoomData
    {
        public string uuid;
        public int    stakes;
        public int    admission_game_money;
        public string name;
        public int    room_type;
    }
}
