/*
 * Sends the b_is_go choice; ntGoData echoes it under the same key with n_id, n_score and
 * n_go_count added.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class requestGoData
    {
        public bool b_is_go;

        public requestGoData()
        {
        }

        public requestGoData(bool _b_is_go)
        {
            b_is_go = _b_is_go;
        }
    }

    [Serializable]
    public class ntGoData
    {
        public int  n_id;
        public bool b_is_go;
        public int  n_score;
        public int  n_go_count;
    }
}
