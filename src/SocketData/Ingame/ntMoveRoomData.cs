/*
 * Pairs player n_id with a b_is_move_room flag; responseMoveRoomData holds the flag alone.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntMoveRoomData
    {
        public int  n_id;
        public bool b_is_move_room;
    }
}
