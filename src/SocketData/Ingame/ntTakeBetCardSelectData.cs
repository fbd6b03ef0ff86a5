/*
 * Holds card id strings in card_id_array for the player mem_id.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class ntTakeBetCardSelectData
    {
        public int      mem_id;
        public string[] card_id_array;
    }
}
