/*
 * Carries a card bet to the server and its broadcast back, which adds mem_id, the betting player.
 */
using System;

namespace SocketData.Ingame
{
    /// <summary>
    /// The request uses the keys that ntCardBetData echoes back.
    /// </summary>
    [Serializable]
    public class requestCardBetData
    {
        public string[] card_id_array;
        public int      bet_type;

        public requestCardBetData()
        {
        }

        public requestCardBetData(string[] _card_id_array, int _bet_type)
        {
            // Keeps the caller's array, not a copy, so later edits to that array reach the
            // request.
            card_id_array = _card_id_array;
            bet_type = _bet_type;
        }
    }

    [Serializable]
    public class ntCardBetData
    {
        public int      mem_id;
        public int      bet_type;
        public string[] card_id_array;
    }
}
