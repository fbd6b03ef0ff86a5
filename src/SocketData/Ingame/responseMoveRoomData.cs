/*
 * Holds only b_is_move_room, without the n_id of ntMoveRoomData.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class responseMoveRoomData
    {
        public bool b_is_move_room;
    }
}
