/*
 * Carries a single jackpot money amount as a 64-bit integer.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class broadCastJackPotMoneyData
    {
        public long jackpot_money;
    }
}
