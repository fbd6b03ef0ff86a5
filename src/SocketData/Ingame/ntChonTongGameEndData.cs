/*
 * Gives a player as mem_id with an array of card id strings.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntChonTongGameEndData
    {
        public int      mem_id;
        public string[] card_id_array;
    }
}
