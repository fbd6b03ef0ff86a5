/*
 * Pairs a player id, n_id, with the b_is_start_play flag.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntFirstSelectData
    {
        public int  n_id;
        public bool b_is_start_play;
    }
}
