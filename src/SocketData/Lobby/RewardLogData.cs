/*
 * Fetching the reward log sends an empty request and returns an array of reward amounts, with
 * their added dates kept as strings.
 */
using System;

namespace SocketData.Lobby
{
    [Serializable]
    public class requestRewardLogData
    {
    }

    [Serializable]
    public class responseRewardLogData
    {
        [Serializable]
        public class data
        {
            public long   mem_reward_money;
            public string mem_addDate;
		}

        public data[] logData;
    }
}
