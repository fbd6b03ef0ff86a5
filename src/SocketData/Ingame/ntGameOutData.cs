/*
 * Pairs a player id, n_id, with that player's b_is_game_out flag.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntGameOutData
    {
        public int  n_id;
        public bool b_is_game_out;
    }
}
