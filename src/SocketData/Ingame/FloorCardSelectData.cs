/*
 * Sends the chosen floor card's id; the answer ntSelectFloorCardData has no fields, so only its
 * arrival tells anything.
 */
using System;

namespace SocketData.Ingame
{
    [Serializable]
    public class requestFloorCardSelectData
    {
        public string card_id;

        public requestFloorCardSelectData()
        {
        }

        public requestFloorCardSelectData(string _card_id)
        {
            card_id = _card_id;
        }
    }

    [Serializable]
    public class ntSelectFloorCardData
    {
    }
}
