/*
 * Holds only the b_is_game_out flag, without the n_id of ntGameOutData.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class responseGameOutData
    {
        public bool b_is_game_out;
    }
}
