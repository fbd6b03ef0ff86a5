/*
 * Sends a reward amount to spend and receives the updated reward and money totals as 64-bit
 * values.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestUseRewardData
    {
        public long amount;

        public requestUseRewardData(long _amount)
        {
            amount = _amount;
        }
    }

    [Serializable]
    public class responseUseRewardData
    {
        public long mem_reward;
        public long mem_money;
    }
}
